/*
 * Checks names against a character rule and a maximum length, and can also repair them. A null
 * name is treated as empty everywhere, so it passes every check and transforms to an empty string.
 * The two throwing methods and ValidateName share the rule in ValidateCharacter.
 * TransformToValidName uses the same rule to replace rejected characters instead of failing.
 */
using Lorvenex.Data.Resources;
using System.Linq;

namespace Lorvenex.Data.Validation
{
    public static class NameValidator
    {
        public const int maxNameLength = 30;
        
        public static void ValidateNameWithException(string name, int maxLength = 30, char[] additionallyAllowedSpecialCharacters = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
            }

            // Length is checked before characters, so an overlong name that also has bad
            // characters reports the length message.
            if(name.Length > maxLength)
            {
                throw new ValidationException(string.Format(Strings.TooLongNameValidationRuleResultLengthFormatted, maxLength, additionallyAllowedSpecialCharacters));
            }

            if (!name.All(c => ValidateCharacter(c, additionallyAllowedSpecialCharacters)))
            {
                throw new ValidationException(Strings.InvalidNameValidationRuleResult);
            }
        }

        public static void ValidateNameLengthOnlyWithException(string name, int maxLength = 30)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
            }

            if (name.Length > maxLength)
            {
                throw new ValidationException(string.Format(Strings.TooLongNameValidationRuleResultLengthFormatted, maxLength));
            }
        }

        public static bool ValidateName(string name, int maxLength = 30, char[] additionallyAllowedSpecialCharacters = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
            }

            // Example: "ab" with maxLength 1 fails on length even though both characters pass the
            // rule.
            return name.All(c => ValidateCharacter(c, additionallyAllowedSpecialCharacters)) && name.Length <= maxLength;
        }

        public static string TransformToValidName(string name, int maxLength = 30, char[] additionallyAllowedSpecialCharacters = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = string.Empty;
            }

            // Replacement happens before truncation. Example: "a<bc" with maxLength 2 becomes
            // "a_". Because '_' itself passes the rule, the result with a non-negative maxLength
            // passes ValidateName.
            return new string(name.Select(c => ValidateCharacter(c, additionallyAllowedSpecialCharacters) ? c : '_')
                                  .Take(maxLength)
                                  .ToArray());
        }

        private static bool ValidateCharacter(char c, char[] additionallyAllowedSpecialCharacters = null)
        {
            // A character must be at most '~' before any other test runs, so extra allowed
            // characters above that range are still rejected. The extra list can therefore only
            // admit control characters below space or the five symbols excluded below.
            var result = c <= '~'
                && (char.IsLetter(c) || char.IsNumber(c) || IsValidSpecialCharacter(c) || ((additionallyAllowedSpecialCharacters != null) && additionallyAllowedSpecialCharacters.Contains(c)));
            
            return result;
        }

        private static bool IsValidSpecialCharacter(char c)
        {
            // Accepts every character from space upward except the double quote, apostrophe, '<',
            // '>' and '&'. Combined with the '~' cap, this admits printable ASCII minus those
            // five.
            return c >= ' ' && c != '\'' && c != '<' && c != '>' && c != '&' && c != '"';
        }
    }
}
