using System;
using System.Windows.Forms;

namespace ValvaTix.PDA.Utils
{
	/// <summary>
	/// Accepts only digits and backspace from the keyboard; any text assigned in code is parsed and
	/// clamped to Minimum..Maximum.
	/// </summary>
	public class TextNumericBox : TextBox
	{
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				try
				{
					int valor = int.Parse(value);
					if (valor > this.Maximum)
					{
						valor = this.Maximum;
					}
					if (valor < this.Minimum)
					{
						valor = this.Minimum;
					}
					value = (string.Empty + valor.ToString());
				}
				catch (FormatException) 
				{
					// Non-numeric text clears the box; an OverflowException from int.Parse is not
					// caught here and leaves the caller.
					value = string.Empty;
				}
				base.Text = value;
			}

		}

		/// <summary>
		/// Este control permite solo datos numericos, pero siempre es un int (int32), entonces, hay que verificar si el string
		/// .....está en el rango del int
		/// </summary>
		public int NumericValue
		{
			get
			{
				if(this.TextLength < 1)
					return 0;
				
				try
				{
					return int.Parse(base.Text);
				}
				catch
				{
					// int.MinValue marks text that does not parse as an int, so callers can tell
					// it apart from an empty box, which gives 0.
					return int.MinValue;
				}
			}
		}
		public int Minimum = 0;
		public int Maximum = 0;
		/// <summary>
		/// Setting Handled without calling base means KeyPress subscribers never see these keys.
		/// </summary>
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			// Char 8 is backspace; every other non-digit key is swallowed, so a minus sign can
			// never be typed.
			e.Handled = !(Char.IsDigit(e.KeyChar) || e.KeyChar == (char)8);
		}
	}
}
