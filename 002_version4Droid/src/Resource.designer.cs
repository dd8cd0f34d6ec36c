#pragma warning disable 1591

namespace version4.Droid {
	
	
	/// <summary>
	///  Resource ids of the app's own resources (Resources/layout, values, xml).
	/// </summary>
	public class Resource {
		
		public class Layout {
			
			// resource value: 0x7f030000
			public static int Tabbar = 2130903040;
			
			// resource value: 0x7f030001
			public static int Toolbar = 2130903041;
		}
		
		public class Style {
			
			// resource value: 0x7f040000
			public static int MainTheme = 2130968576;
		}
		
		public class Xml {
			
			// resource value: 0x7f050000
			public static int file_paths = 2131034112;
			
			// resource value: 0x7f050001
			public static int method = 2131034113;
		}
	}
}
