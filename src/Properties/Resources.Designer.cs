using System.Drawing;
using System.Resources;

namespace denden3.Properties
{
	/// <summary>
	/// プログラムのリソース（Resources.resx）を取り出すクラスです。
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager {
			get {
				if(resourceMan == null)
					resourceMan = new ResourceManager("denden3.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		// 送信環境設定の画像
		internal static Bitmap settei {
			get {
				return (Bitmap)ResourceManager.GetObject("settei");
			}
		}
	}
}
