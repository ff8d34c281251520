namespace PlatformerPro
{
    public enum EItemBoxType
    {
        BONUS,
        TREASURE,
        ALTAR
    }

    /// <summary>
    /// A box, chest or altar that is opened once the character holds its ItemId.
    /// </summary>
    public interface IItemBox
    {
        EItemBoxType BoxType { get; }

        string ItemId { get; }

        void OpenBox();

        void ForceOpenBox();
    }
}
