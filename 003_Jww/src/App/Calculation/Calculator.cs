/*
 * Declares an empty public calculator class that has no members or state.
 */
namespace App.Calculation;

public class Calculator
{
}
