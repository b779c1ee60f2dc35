/// <summary>
/// Three sanity levels in rising order; SpiderEye picks its thought text by this value.
/// </summary>
public enum Sanity {
    Normal,
    KindaInsane,
    FullApe,
}
