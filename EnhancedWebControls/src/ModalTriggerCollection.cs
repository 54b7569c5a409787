#region Using Directives

using System.Collections.Generic;

#endregion

namespace EnhancedWebControls
{
    /// <summary>
    /// Specialty collection of ModalTrigger object.  Implemented in order to 
    /// allow propert UI rendering within the ASPX page at design-time.
    /// </summary>
    public class ModalTriggerCollection : List<ModalTrigger>
    {
    }
}
