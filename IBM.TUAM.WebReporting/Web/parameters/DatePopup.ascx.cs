using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using IBM.TUAM.Messages;

namespace ASP
{
    /// <summary>
    /// A date text box with a calendar that pops up on request (markup: ~/parameters/DatePopup.ascx).
    /// </summary>
    public partial class DatePopup : UserControl
    {
        public delegate void MonthChangedHandler(object sender, MonthChangedEventArgs e);
        public delegate void SelectionChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised when the calendar shows another month.
        /// </summary>
        public event MonthChangedHandler MonthChanged;

        /// <summary>
        /// Raised when a date is picked in the calendar.
        /// </summary>
        public event SelectionChangedHandler SelectionChanged;

        /// <summary>
        /// The typed date (current culture); DateTime.MinValue when the text is not a date.
        /// </summary>
        public DateTime Date
        {
            get
            {
                DateTime date;
                // MinValue stands for "no date" and is never parsed from the text.
                return TryParse(DateTextBox.Text, out date) ? date : DateTime.MinValue;
            }
            set
            {
                // Writes MinValue as empty text, so the getter turns it back into MinValue.
                DateTextBox.Text = (value == DateTime.MinValue) ? string.Empty : value.ToString("d", CultureInfo.CurrentCulture);
            }
        }

        public TextBox TextBox
        {
            get { return DateTextBox; }
        }

        /// <summary>
        /// The validator of the typed date: invalid when the text is not a date. Callers add their own
        /// ServerValidate handlers, which run after this control's own check.
        /// </summary>
        public CustomValidator CustomServerValidator
        {
            get { return DateValidator; }
        }

        /// <summary>
        /// The message and marker are only set on failure; a valid value leaves them as they were.
        /// </summary>
        protected void DateValidator_ServerValidate(object source, ServerValidateEventArgs args)
        {
            DateTime date;
            args.IsValid = TryParse(args.Value, out date);
            if (!args.IsValid)
            {
                DateValidator.ErrorMessage = WebLabels.InvalidDate;
                DateValidator.Text = "*";
            }
        }

        protected void PopupButton_Click(object sender, EventArgs e)
        {
            // The button toggles the calendar. On opening, it shows the typed date, or today with
            // nothing selected when the text is not a date.
            DateCalendar.Visible = !DateCalendar.Visible;
            if (DateCalendar.Visible)
            {
                DateTime date = Date;
                if (date != DateTime.MinValue)
                {
                    DateCalendar.SelectedDate = date.Date;
                    DateCalendar.VisibleDate = date.Date;
                }
                else
                {
                    DateCalendar.SelectedDates.Clear();
                    DateCalendar.VisibleDate = DateTime.Today;
                }
            }
        }

        protected void DateCalendar_SelectionChanged(object sender, EventArgs e)
        {
            // Date is written before hiding and raising the event, so handlers read the picked
            // date.
            Date = DateCalendar.SelectedDate;
            DateCalendar.Visible = false;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        protected void DateCalendar_VisibleMonthChanged(object sender, MonthChangedEventArgs e)
        {
            if (MonthChanged != null)
            {
                MonthChanged(this, e);
            }
        }

        private static bool TryParse(string text, out DateTime date)
        {
            // Current culture on both sides, matching the "d" format of the setter, so a written
            // date parses back.
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
        }
    }
}
