/*
 * Holds a state's two strings with no validation, so either may stay null.
 */
using System.Web;

namespace EwcControlTest
{
    public class UsState
    {
        public string Abbreviation { get; set; }
        public string Name { get; set; }
    }
}
