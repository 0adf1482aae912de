/*
 * A Windows Forms options dialog whose constructor sets fixed positions, selects the first radio
 * button and hides an optional button. The overload taking a flag chains to it and then sets that
 * button's visibility.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class OptionsForm : Form
{
    private IContainer components;

    private GroupBox groupBox1;

    private Label label1;

    private Label label2;

    private Button button1;

    private Label label3;

    private TextBox textBox1;

    private Label label4;

    private TextBox textBox2;

    private Button button2;

    private GroupBox groupBox2;

    private TextBox textBox3;

    private Label label5;

    private TextBox textBox4;

    private Label label6;

    private GroupBox groupBox3;

    private Button optionalButton;

    private TextBox textBox5;

    private Label label7;

    private TextBox textBox6;

    private Label label8;

    private Panel panel1;

    private RadioButton radioButton1;

    private Button button4;

    private Button button5;

    private TextBox textBox7;

    private RadioButton radioButton2;

    /// <summary>
    /// Kept equal to optionalButton.Visible by both constructors.
    /// </summary>
    private bool showOptionalButton;

    /// <summary>
    /// Set to (35, 41) by the parameterless constructor.
    /// </summary>
    private Point initialLocation;

    private av helper;

    private av.ax helperItem;

    public OptionsForm()
    {
        fh();
        initialLocation = new Point(35, 41);
        label1.Location = new Point(120, 41);
        // Calls the fh overload that takes a sender and EventArgs, passing this form and a new
        // empty argument.
        fh(this, new EventArgs());
        radioButton1.Checked = true;
        showOptionalButton = false;
        optionalButton.Visible = showOptionalButton;
    }

    /// <summary>
    /// The parameterless constructor runs first, so the hidden default it sets for optionalButton
    /// is overridden here by showButton.
    /// </summary>
    public OptionsForm(bool showButton) : this()
    {
        optionalButton.Visible = showButton;
        showOptionalButton = showButton;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
