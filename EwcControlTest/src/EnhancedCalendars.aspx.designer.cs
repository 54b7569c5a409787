namespace EwcControlTest {

    public partial class EnhancedCalendars {

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::EnhancedWebControls.EnhancedCalendar EnhancedCalendar1;

        protected global::EnhancedWebControls.EnhancedCalendar EnhancedCalendar2;

        protected global::EnhancedWebControls.EnhancedCalendar EnhancedCalendar3;

        protected global::EnhancedWebControls.EnhancedCalendar EnhancedCalendar4;

        protected global::EnhancedWebControls.EnhancedCalendar EnhancedCalendar5;

        protected global::System.Web.UI.WebControls.Label lblResults1;
    }
}
