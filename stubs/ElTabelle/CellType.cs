// Stand-in for the spreadsheet control library (GrapeCity.Win.ElTabelleSheet.CellType), written from the program's calls:
// the program imports this namespace but uses none of its types, so it only has to exist.
namespace GrapeCity.Win.ElTabelleSheet.CellType
{
    internal static class NamespaceMarker
    {
    }
}
