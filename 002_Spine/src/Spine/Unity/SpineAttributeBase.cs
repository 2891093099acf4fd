/*
 * Inspector attributes for Spine fields. The abstract base holds the shared options dataField,
 * startsWith, fallbackToTextField and includeNone, and SpineAtlasRegion stores the name of an
 * atlas asset field.
 */
using System;
using UnityEngine;

namespace Spine.Unity {

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	abstract public class SpineAttributeBase : PropertyAttribute {
		public bool fallbackToTextField = false;
		public string dataField = string.Empty;
		public string startsWith = string.Empty;
		public bool includeNone = true;
	}

	public class SpineAtlasRegion : PropertyAttribute {
		public string atlasAssetField;
		public SpineAtlasRegion (string atlasAssetField="") {
			this.atlasAssetField = atlasAssetField;
		}
	}

}
