namespace Altevel
{
    /// <summary>
    /// The pages of the store window, one GuiPageToggle each.
    /// </summary>
    public enum StorePage
    {
        Stuff,
        Soft,
        Hard
    }
}
