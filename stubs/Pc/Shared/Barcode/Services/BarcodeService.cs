// Stands in for the outside barcode library (Pc.Shared.Barcode.Services.BarcodeService): a barcode read from an image file
// (TIFF, PNG, ...) by ZXing.Net.
using System.Drawing;
using System.IO;
using ZXing;

namespace Pc.Shared.Barcode.Services
{
	public partial class BarcodeService
	{
		/// <summary>The text of the first barcode found in the image (null when none is found).</summary>
		public string Decode(byte[] image)
		{
			using (var stream = new MemoryStream(image))
			using (var bitmap = new Bitmap(stream))
			{
				return new BarcodeReader { AutoRotate = true }.Decode(bitmap)?.Text;
			}
		}
	}
}
