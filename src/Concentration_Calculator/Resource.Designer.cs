#pragma warning disable 1591

namespace Concentration_Calculator {
	
	
	/// <summary>
	///  A resource designer generated from the Xamarin Android framework
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f010000
			public const int c1080 = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int c1200 = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int c1440 = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int c1536 = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int c1600 = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int c1800 = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int c2160 = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int c240 = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int c260 = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int c280 = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int c2880 = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int c320 = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int c400 = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int c480 = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int c540 = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int c600 = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int c640 = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int c720 = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int c768 = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int c800 = 2130771987;
			
			// aapt resource value: 0x7f010014
			public const int c900 = 2130771988;
			
			// aapt resource value: 0x7f010015
			public const int c960 = 2130771989;
			
			// aapt resource value: 0x7f010016
			public const int Icon = 2130771990;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f020000
			public const int button1 = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int button2 = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int editText1 = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int editText10 = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int editText11 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int editText12 = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int editText13 = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int editText14 = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int editText15 = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int editText2 = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int editText3 = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int editText4 = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int editText5 = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int editText6 = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int editText7 = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int editText8 = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int editText9 = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int gridLayout1 = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int gridLayout2 = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int gridLayout3 = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int gridLayout4 = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int gridLayout5 = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int gridLayout6 = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int gridLayout7 = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int imageView1 = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int linearLayout2 = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int relativeLayout1 = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int spinner1 = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int spinner2 = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int textView1 = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int textView10 = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int textView11 = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int textView12 = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int textView13 = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int textView14 = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int textView15 = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int textView16 = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int textView17 = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int textView18 = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int textView19 = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int textView2 = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int textView20 = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int textView21 = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int textView22 = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int textView23 = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int textView24 = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int textView25 = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int textView26 = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int textView27 = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int textView28 = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int textView29 = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int textView3 = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int textView4 = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int textView5 = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int textView6 = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int textView7 = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int textView8 = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int textView9 = 2130837561;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Main = 2130903040;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040000
			public const int ApplicationName = 2130968576;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
