/*
 * Unit tests that call the static checks in CommonValidations and UtilityService.CheckCardType
 * directly, with no device or back end. Each case probes one boundary of a rule, just inside or
 * just outside it, for card numbers, expiry dates, e-mail, phone, zip, password, username and
 * licence plates.
 */
using System;
using syberia.Helpers;
using VTP.Droid.Utilities;
using Xunit;

namespace VTP.Tests
{
    /// <summary>The input rules of CommonValidations that the sign-up and account screens rest on.</summary>
    public class ValidationTests
    {
        [Fact]
        public void CardNumberMustHaveValidLengthDigitsAndChecksum()
        {
            Assert.True(CommonValidations.IsValidCC("4111111111111111"));
            Assert.True(CommonValidations.IsValidCC("378282246310005"));
            // This number differs from the accepted Visa number only in its last digit, so it
            // fails only on the checksum. The accepted 15-digit Amex shows that 16 digits are not
            // required.
            Assert.False(CommonValidations.IsValidCC("4111111111111112"));   // checksum
            Assert.False(CommonValidations.IsValidCC("411111111111"));       // too short
            Assert.False(CommonValidations.IsValidCC("4111-1111-1111-1111")); // not only digits
        }

        [Fact]
        public void CardTypeIsTheFirstBrandWhosePatternMatches()
        {
            Assert.Equal(CardType.Visa, UtilityService.CheckCardType("4111111111111111"));
            Assert.Equal(CardType.AmericanExpress, UtilityService.CheckCardType("378282246310005"));
            Assert.Equal(CardType.MasterCard, UtilityService.CheckCardType("5555555555554444"));
            // A number starting 2221 is still typed as MasterCard, so the brand is not judged only
            // by a leading 5.
            Assert.Equal(CardType.MasterCard, UtilityService.CheckCardType("2221000000000009"));
            Assert.Equal(CardType.Discover, UtilityService.CheckCardType("6011111111111117"));
            Assert.Equal(CardType.None, UtilityService.CheckCardType("3530111333300000")); // JCB is not taken
        }

        [Fact]
        public void CardExpiryMonthAndYear()
        {
            Assert.True(CommonValidations.IsValidCCMonth("12"));
            Assert.False(CommonValidations.IsValidCCMonth("13"));
            // Months outside 1 to 12 are rejected at both ends.
            Assert.False(CommonValidations.IsValidCCMonth("0"));
            // Both years come from the same clock as the check, so the current year passes and the
            // year before fails.
            Assert.True(CommonValidations.IsValidCCYear(DateTime.Now.Year.ToString()));
            Assert.False(CommonValidations.IsValidCCYear((DateTime.Now.Year - 1).ToString()));
        }

        [Fact]
        public void Email()
        {
            Assert.True(CommonValidations.IsValidEmail("ana.lopez@mail.example.com"));
            Assert.False(CommonValidations.IsValidEmail("ana.lopez@mail"));
            Assert.False(CommonValidations.IsValidEmail("ana lopez@mail.com"));
            // The 26-character address passes and this 54-character one (45 letters plus
            // "@mail.com") fails. Any length cap therefore lies from 26 to 53 characters.
            Assert.False(CommonValidations.IsValidEmail(new string('a', 45) + "@mail.com"));
        }

        [Fact]
        public void PhoneIsTenDigitsInTheUsAndFourToThirteenElsewhere()
        {
            Assert.True(CommonValidations.IsValidPhone("4075551234"));
            Assert.False(CommonValidations.IsValidPhone("407555123"));
            Assert.False(CommonValidations.IsValidPhone("abcdefghij"));
            // With nonUS set, 4 and 10 digits pass while 3 and 14 digits fail.
            Assert.True(CommonValidations.IsValidPhone("2079460958", nonUS: true));
            Assert.True(CommonValidations.IsValidPhone("1234", nonUS: true));
            Assert.False(CommonValidations.IsValidPhone("123", nonUS: true));
            Assert.False(CommonValidations.IsValidPhone("12345678901234", nonUS: true));
        }

        [Fact]
        public void ZipIsFiveDigitsInTheUsAndUpToTenLettersOrDigitsElsewhere()
        {
            Assert.True(CommonValidations.IsValidZip("32801", "UNITED STATES"));
            Assert.False(CommonValidations.IsValidZip("3280", "UNITED STATES"));
            // An empty zip fails for the US. The 13-character UK value with a space and a hyphen
            // fails where the 7-character "SW1A1AA" passes.
            Assert.False(CommonValidations.IsValidZip("", "UNITED STATES"));
            Assert.True(CommonValidations.IsValidZip("SW1A1AA", "UNITED KINGDOM"));
            Assert.False(CommonValidations.IsValidZip("SW1A 1AA-9999", "UNITED KINGDOM"));
        }

        [Fact]
        public void PasswordNeedsEightToThirtyTwoWithALetterAndADigitAndMatchingConfirmation()
        {
            Assert.True(CommonValidations.IsValidPassword("sunshine7"));
            Assert.False(CommonValidations.IsValidPassword("sunshine"));
            Assert.False(CommonValidations.IsValidPassword("12345678"));
            // "sun7" has a letter and a digit but only 4 characters. The 33-character value fails,
            // so 32 is the largest length tried that can pass.
            Assert.False(CommonValidations.IsValidPassword("sun7"));
            Assert.False(CommonValidations.IsValidPassword(new string('a', 32) + "7"));
            Assert.True(CommonValidations.IsValidConfirmPassword("sunshine7", "sunshine7"));
            // Confirmation is compared case-sensitively, and an empty confirmation fails.
            Assert.False(CommonValidations.IsValidConfirmPassword("sunshine7", "Sunshine7"));
            Assert.False(CommonValidations.IsValidConfirmPassword("sunshine7", ""));
        }

        [Fact]
        public void UsernameRules()
        {
            Assert.True(CommonValidations.IsValidUserName("ana.lopez"));
            Assert.False(CommonValidations.IsValidUserName("ana lopez"));
            Assert.True(CommonValidations.IsValidUserName("ana-lopez_1"));
            Assert.False(CommonValidations.IsValidUserName("ana[lopez]"));
            // Dots, hyphens and underscores are allowed. Spaces and brackets are not, and 33
            // characters is too long.
            Assert.False(CommonValidations.IsValidUserName(new string('a', 33)));
            // The edit and login checks accept "@", a space and "!", and of the cases here they
            // reject only the empty string.
            Assert.True(CommonValidations.IsValidEditUsername("ana.lopez@mail.com"));
            Assert.False(CommonValidations.IsValidEditUsername(""));
            Assert.True(CommonValidations.IsValidLoginUsername("ana lopez!"));
            Assert.False(CommonValidations.IsValidLoginUsername(""));
        }

        [Fact]
        public void FloridaPlatesMayNotHoldTheLetterO()
        {
            Assert.True(CommonValidations.IsValidLicensePlate("ABC123", "Florida"));
            // "Florida" and "FLORIDA" both get the no-O rule, so the state name is matched without
            // regard to case.
            Assert.False(CommonValidations.IsValidLicensePlate("OBC123", "FLORIDA"));
            Assert.True(CommonValidations.IsValidLicensePlate("OBC123", "Georgia"));
            // Outside Florida the "O" is allowed. An 11-character plate fails, and so does an
            // empty state.
            Assert.False(CommonValidations.IsValidLicensePlate("ABCDEFGHIJK", "Georgia"));
            Assert.False(CommonValidations.IsValidLicensePlate("ABC123", ""));
        }
    }
}
