/*
 * Shows a time picker dialog for a Calendar owned by the caller. The chosen hour and minute are
 * written back into that same object, and then the completion callback runs. SetCalendar must be
 * called before the dialog is created, because OnCreateDialog reads the starting time from it.
 */
using System;
using Android.App;
using Android.Views;
using Android.OS;
using Java.Util;

namespace BrateLin
{
    public class TimePickerFragment : DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        protected Calendar mCalendar;
        protected Action mOnComplete;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public void SetCalendar(Calendar aCalendar, Action aOnComplete)
        {
            mCalendar = aCalendar;
            mOnComplete = aOnComplete;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            int hour = mCalendar.Get(CalendarField.HourOfDay); ;
            int minute = mCalendar.Get(CalendarField.Minute);

            // Passing false gives a 12-hour picker with AM/PM instead of a 24-hour one.
            return new TimePickerDialog(Activity, this, hour, minute, false);
        }

        public void OnTimeSet(global::Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            // Only the hour and minute are set; the date and other fields of the Calendar keep
            // their values.
            mCalendar.Set(CalendarField.HourOfDay, hourOfDay);
            mCalendar.Set(CalendarField.Minute, minute);
            // The callback is optional; without one the Calendar is still updated.
            if (mOnComplete != null)
            {
                mOnComplete();
            }
        }
    }
}
