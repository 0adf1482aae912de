/// <summary>
/// Holds one string for the base text store. It is set by the constructor or the Text override,
/// read by GetText, and set back to null by Reset, Clear or the parameterless constructor.
/// </summary>
internal sealed class TextBuffer : StoreModel.StoreText {
    private string text;

    public TextBuffer(string text) {
        this.text = text;
    }

    public TextBuffer() {
        this.text = null;
    }

    public string GetText() {
        return this.text;
    }

    public void Reset() {
        this.text = null;
    }

    protected override string Text {
        get { return text; }
        set { text = value; }
    }

    protected override void Clear() {
        this.text = null;
    }
}
