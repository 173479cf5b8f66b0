/*
 * Classifies a card number into a card type by regular expression and maps card types to display
 * names.
 */
using syberia.Helpers;
using System.Linq;
using System.Text.RegularExpressions;

namespace VTP.Droid.Utilities
{
    public class UtilityService
    {
        /// <summary>
        /// Returns the key of the first Constants.CreditCardRegex entry whose pattern matches, so
        /// entry order settles overlaps. First throws InvalidOperationException when none match,
        /// and Regex.IsMatch throws on a null number.
        /// </summary>
        public static CardType CheckCardType(string CCNumber)
        {
            return Constants.CreditCardRegex.Where(s => Regex.IsMatch(CCNumber, s.Value)).Select(s => s.Key).First();
        }

        public static string GetCreditCardName(CardType cardType)
        {
            // CardType.None and any value without a case give null.
            string name = null;
            switch (cardType)
            {
                case CardType.None:
                    name = null;
                    break;
                case CardType.AmericanExpress:
                    name = "American Express";
                    break;
                case CardType.Discover:
                    name = "Discover";
                    break;
                case CardType.MasterCard:
                    name = "Mastercard";
                    break;
                case CardType.Visa:
                    name = "Visa";
                    break;
            }
            return name;
        }
    }
}
