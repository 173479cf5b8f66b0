namespace VTPTokenization.Gateway.Payeezy
{
    /// <summary>
    /// The tokenizer's reply: {"status": ..., "token": {"type": ..., "value": ...}}.
    /// </summary>
    public class TokenResponse
    {
        public string status { get; set; }
        public CardToken token { get; set; }
    }

    public class CardToken
    {
        public string type { get; set; }
        public string value { get; set; }
    }
}
