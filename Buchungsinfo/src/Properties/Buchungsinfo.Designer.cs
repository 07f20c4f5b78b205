using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Globalization;

namespace Buchungsinfo.Properties {
	[GeneratedCode ("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources {
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new ResourceManager("Buchungsinfo.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static Bitmap DfueZeiten {
			get {
				return (Bitmap)ResourceManager.GetObject("DfueZeiten", resourceCulture);
			}
		}

		internal static Icon BRIDALIO {
			get {
				return (Icon)ResourceManager.GetObject("BRIDALIO", resourceCulture);
			}
		}

		internal static Bitmap MessageBoxInfo {
			get {
				return (Bitmap)ResourceManager.GetObject("MessageBoxInfo", resourceCulture);
			}
		}

		internal static Bitmap MessageBoxQuestion {
			get {
				return (Bitmap)ResourceManager.GetObject("MessageBoxQuestion", resourceCulture);
			}
		}

		internal Resources() {
		}
	}
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
	internal sealed class Settings : ApplicationSettingsBase {
		private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

		public static Settings Default {
			get {
				return defaultInstance;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("-1")]
		public int BuchungenWidth {
			get {
				return (int)this["BuchungenWidth"];
			}
			set {
				this["BuchungenWidth"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("-1")]
		public int BuchungenHeight {
			get {
				return (int)this["BuchungenHeight"];
			}
			set {
				this["BuchungenHeight"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("-1")]
		public int VorlaeufeLeft {
			get {
				return (int)this["VorlaeufeLeft"];
			}
			set {
				this["VorlaeufeLeft"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("-1")]
		public int VorlaeufeTop {
			get {
				return (int)this["VorlaeufeTop"];
			}
			set {
				this["VorlaeufeTop"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("-1")]
		public int VorlaeufeWidth {
			get {
				return (int)this["VorlaeufeWidth"];
			}
			set {
				this["VorlaeufeWidth"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("-1")]
		public int VorlaeufeHeight {
			get {
				return (int)this["VorlaeufeHeight"];
			}
			set {
				this["VorlaeufeHeight"] = value;
			}
		}

		[ApplicationScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("BelegGuidInfo.log")]
		public string logFilename {
			get {
				return (string)this["logFilename"];
			}
		}
	}
}
