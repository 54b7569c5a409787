/*
 * Holds ModalTrigger items in an ordinary generic list; its only addition is a parameterless
 * constructor calling the base one.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace EnhancedWebControlsCSharp
{
    /// <summary>
    /// Inherits all List&lt;T&gt; behavior unchanged, so it keeps insertion order and allows
    /// duplicate entries.
    /// </summary>
    public class ModalTriggerCollection : System.Collections.Generic.List<ModalTrigger>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ModalTriggerCollection()
            : base()
        {
        }
    }
}
