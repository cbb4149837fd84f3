/*
 * Lets a container expose a background image that its child controls paint through.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ValvaTix.PDA.Interface
{
	public interface IBackImaged
	{
		Image BackImage
		{
			get;
		}
	}
}
