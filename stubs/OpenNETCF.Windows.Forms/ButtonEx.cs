// Stand-in for OpenNETCF.Windows.Forms.ButtonEx, an outside library for handheld forms that no
// registry serves. Only the members MorseMaster calls: it shows BackgroundImage while enabled and
// BackgroundImageDisabled while disabled; Click comes from Control.
using System.Drawing;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
	public class ButtonEx : Control
	{
		public Image BackgroundImageDisabled { get; set; }

		public BorderStyle BorderStyle { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			Image image = Enabled ? BackgroundImage : BackgroundImageDisabled;
			if (image != null)
				e.Graphics.DrawImage(image, ClientRectangle);
			base.OnPaint(e);
		}
	}
}
