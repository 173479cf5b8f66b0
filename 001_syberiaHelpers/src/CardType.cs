namespace syberia.Helpers
{
    /// <summary>
    /// The card brands the app accepts. The screens name them in four ways (the short codes the
    /// back end stores, the tokenizer's names, ...); those names are aliases of the same five values.
    /// Invalid is None: a number that matches no brand.
    /// </summary>
    public enum CardType
    {
        None = 0,
        Visa,
        MasterCard,
        Discover,
        AmercanExpress,

        Invalid = None,
        CardTypeNone = None,
        VISA = Visa,
        CardTypeVisa = Visa,
        MC = MasterCard,
        CardTypeMasterCard = MasterCard,
        DISC = Discover,
        CardTypeDiscover = Discover,
        Amex = AmercanExpress,
        AMEX = AmercanExpress,
        CardTypeAmericanExpress = AmercanExpress
    }
}
