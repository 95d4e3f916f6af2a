using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlApimailV3
{
	// Date picker user control, held as a field by the designer test form (test.cs).
	public class ControlDate : UserControl
	{
		private DateTimePicker dateTimePicker;

		public event EventHandler ValueChanged;

		public ControlDate()
		{
			dateTimePicker = new DateTimePicker();
			SuspendLayout();
			dateTimePicker.Dock = DockStyle.Fill;
			dateTimePicker.Format = DateTimePickerFormat.Short;
			dateTimePicker.Name = "dateTimePicker";
			// Re-raised with this control as sender, so handlers see the ControlDate and never the
			// inner picker.
			dateTimePicker.ValueChanged += (s, e) => ValueChanged?.Invoke(this, e);
			Controls.Add(dateTimePicker);
			Name = "ControlDate";
			Size = new Size(120, 20);
			ResumeLayout(false);
		}

		public DateTime Value
		{
			get { return dateTimePicker.Value; }
			// DateTimePicker throws ArgumentOutOfRangeException for a date outside its MinDate and
			// MaxDate.
			set { dateTimePicker.Value = value; }
		}
	}
}
