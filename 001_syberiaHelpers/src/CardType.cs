namespace syberia.Helpers
{
    /// <summary>
    /// The card brands the app accepts. None is a number that matches no brand.
    /// </summary>
    public enum CardType
    {
        None = 0,
        Visa,
        MasterCard,
        Discover,
        AmericanExpress
    }
}
