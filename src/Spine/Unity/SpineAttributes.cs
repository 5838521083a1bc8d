using UnityEngine;

namespace Spine.Unity {
	/// <summary>SpineAttributeBase is the base class of several Spine-related attributes, including SpineBone and SpineSlot.</summary>
	[System.AttributeUsageAttribute(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class SpineAttributeBase : PropertyAttribute {
		public string dataField = string.Empty;
		public string startsWith = string.Empty;
		/// <summary>
		/// Every derived attribute starts with these defaults unless its usage sets them.
		/// </summary>
		public bool includeNone = true;
		public bool fallbackToTextField = false;
	}

	public class SpineAtlasRegion : PropertyAttribute {
		public string atlasAssetField;
		/// <summary>
		/// The parameter is optional, so the attribute can be written with no arguments.
		/// </summary>
		public SpineAtlasRegion (string atlasAssetField = "") {
			this.atlasAssetField = atlasAssetField;
		}
	}
}
