/*
 * Interns vendor, feature and user name strings into index tables and pairs each vendor with a
 * feature name as a distinct feature entry. NameList gives each distinct name, compared
 * case-insensitively, a stable index in insertion order. FeatureList does the same for (vendor
 * index, feature name index) pairs. Symbols owns the three NameLists and one FeatureList, and its
 * AddNames fills them in a fixed order and returns the indices in an AddNamesResult. A display
 * list grows alongside the feature name list, so one name index selects both the name and its
 * display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalteTra {
	#region ProgressEventArgs
	class ProgressEventArgs : EventArgs {
		int percentage;

		internal int Percentage {
			get {
				return this.percentage;
			}
		}

		internal ProgressEventArgs(int percentage) {
			this.percentage = percentage;
		}
	}
	#endregion
	#region NameList
	class NameList {
		List<string> nameList = new List<string>();												// 名前巻リスト
		/// <summary>
		/// Lookups ignore case, so adding "abc" after "ABC" returns the index of "ABC", and the
		/// list keeps the first spelling.
		/// </summary>
		Dictionary<string, int> listMap = new Dictionary<string, int>(StringComparer.InvariantCultureIgnoreCase);	// 名前文字列 ⇒ リスト INDEX

		// 追加する
		// 戻り値	INDEX
		//			エラー時は -1
		//
		internal int Add(string name) {
			bool appended;
			return Add(name, out appended);
		}

		// 追加する
		// 戻り値	INDEX
		//			エラー時は -1
		//
		internal int Add(string name, out bool appended) {
			// appended is set before any return, so callers can read it even when -1 comes back.
			appended = false;

			if (string.IsNullOrEmpty(name)) {
				return -1;
			}

			int index;
			if (!listMap.TryGetValue(name, out index)) {
				this.nameList.Add(name);
				// The new name is at the end, so its index is Count - 1; nothing is ever removed,
				// so indices never shift.
				index = this.nameList.Count - 1;
				listMap[name] = index;
				appended = true;
			}
			return index;
		}

		internal int Find(string name) {
			if (string.IsNullOrEmpty(name)) {
				return -1;
			}

			int index;
			if (!listMap.TryGetValue(name, out index)) {
				return -1;
			} else {
				return index;
			}
		}

		internal List<string> List {
			get {
				return this.nameList;
			}
		}

		internal string this[int index] {
			get {
				return this.List[index];
			}
		}

	}
	#endregion
	
	#region FeatureVendor
	struct FeatureVendor {
		internal int VendorNameIndex;
		internal int FeatureNameIndex;
		internal FeatureVendor(int vendorNameIndex, int featureNameIndex) {
			this.VendorNameIndex = vendorNameIndex;
			this.FeatureNameIndex = featureNameIndex;
		}
	}
	class FeatureVendorComparer : IEqualityComparer<FeatureVendor> {
		public bool Equals(FeatureVendor x, FeatureVendor y) {
			return x.VendorNameIndex == y.VendorNameIndex && x.FeatureNameIndex == y.FeatureNameIndex;
		}
		/// <SUMMARY>ハッシュ値(重複値の計算用)取得</SUMMARY>
		public int GetHashCode(FeatureVendor obj) {
			// Mixes both indices into one hash: vendor 3 with feature name 2 gives 3 + (2 << 8) =
			// 515. Distinct pairs may share a hash, and Equals then tells them apart.
			return obj.VendorNameIndex + (obj.FeatureNameIndex << 8);
		}
	}
	class FeatureList {
		List<FeatureVendor> list = new List<FeatureVendor>();
		Dictionary<FeatureVendor, int> featureMap = new Dictionary<FeatureVendor, int>(new FeatureVendorComparer());
		
		internal int Add(int vendorNameIndex, int featureNameIndex) {
			int listIndex = -1;
			// A negative index means the vendor or feature name was rejected as null or empty, so
			// no pair is stored and -1 is returned.
			if (0 <= vendorNameIndex && 0 <= featureNameIndex) {
				FeatureVendor featureVendor = new FeatureVendor(vendorNameIndex, featureNameIndex);

				if (!featureMap.TryGetValue(featureVendor, out listIndex)) {
					list.Add(featureVendor);
					listIndex = list.Count - 1;
					featureMap[featureVendor] = listIndex;
				}
			}
			return listIndex;
		}
		internal List<FeatureVendor> List {
			get {
				return this.list;
			}
		}

		internal int GetFeatureNameIndex(int featureIndex) {
			if (0 <= featureIndex && featureIndex < this.list.Count) {
				return this.list[featureIndex].FeatureNameIndex;
			} else {
				return -1;
			}
		}
	}
	#endregion
	#region Symbols
	class Symbols {
		NameList vendorNameList = new NameList();
		NameList userNameList = new NameList();
		NameList featureNameList = new NameList();
		FeatureList featureList = new FeatureList();
		/// <summary>
		/// An entry is added only when featureNameList appends a name, which keeps both lists the
		/// same length and index-aligned.
		/// </summary>
		List<string> featureDisplayList = new List<string>();					// feature 表示用文字列(feature 名 INDEX ごと。表示名が無いときは null)
		
		#region vendorName
		internal List<string> VendorNameList {
			get {
				return this.vendorNameList.List;
			}
		}

		internal string GetVendorName(int index) {
			return this.vendorNameList[index];
		}

		private int AddVendorName(string vendorName) {
			return this.vendorNameList.Add(vendorName);
		}
		
		internal int FindVendor(string vendorName) {
			return this.vendorNameList.Find(vendorName);
		}
		#endregion
		#region userName
		internal List<string> UserNameList {
			get {
				return this.userNameList.List;
			}
		}

		internal string GetUserName(int index) {
			return this.userNameList.List[index];
		}

		internal string SafeGetUserName(int index) {
			// Returns an empty string instead of throwing for an out-of-range index, such as the
			// -1 given for a rejected user name.
			if ((index < 0) || (this.userNameList.List.Count <= index)) {
				return "";
			}
			return this.userNameList.List[index];
		}
		
		private int AddUserName(string userName) {
			return this.userNameList.Add(userName);
		}
		#endregion
		#region featureName
		internal List<string> FeatureNameList {
			get {
				return this.featureNameList.List;
			}
		}

		internal string GetFeatureName(int index) {
			// A feature index is a position in featureList, not in the name list, so it is first
			// mapped to a name index. An out-of-range index maps to -1 and yields "".
			int nameIndex = this.featureList.GetFeatureNameIndex(index);
			if (nameIndex < 0) {
				return "";
			}
			return this.GetFeatureNameByNameIndex(nameIndex);
		}

		internal string GetFeatureNameByNameIndex(int nameIndex) {
			return this.featureNameList[nameIndex];
		}

		internal int GetVendorIndex(int featureIndex) {
			return this.featureList.List[featureIndex].VendorNameIndex;
		}

		internal int GetFeatureNameIndex(int featureIndex) {
			return this.featureList.List[featureIndex].FeatureNameIndex;
		}

		// feature 表示用文字列の取得(表示名が無いときは feature 名)
		internal string GetFeatureDisplay(int index) {
			// The display lookup and the fallback both use the mapped name index, which works only
			// because the two lists are aligned. Unlike GetFeatureName, there is no range check,
			// so a bad index throws.
			int fi = this.GetFeatureNameIndex(index);
			string r = this.featureDisplayList[fi];
			if (r == null) {
				r = this.featureNameList[fi];
			}
			return r;
		}

		private int AddFeatureName(string featureName) {
			bool appended;
			int nameIndex = this.featureNameList.Add(featureName, out appended);
			// Only a first-seen name adds a display entry; adding one for a repeat, even in
			// another case, would push the lists out of step.
			if (appended) {
				// null means there is no display name, so GetFeatureDisplay falls back to the
				// feature name.
				string display = null;
				// 追加のとき
				switch (featureName) {
				case "BCADNW":
					display = "BricsCADLite NW";
					break;
				case "BCADNW_PRO":
					display = "BricsCADPro NW";
					break;
				case "BCADNW_PT":
					display = "BricsCADPlatinum NW";
					break;
				default:
					break;
				}
				this.featureDisplayList.Add(display);
			}
			return nameIndex;
		}
		#endregion

		internal AddNamesResult AddNames(string vendorName, string featureName, string userName) {
			// Vendor and feature names are added first because the feature pair needs both
			// indices. Each valid name is stored even if another argument is rejected, so a failed
			// call can still grow the tables.
			int vendorIndex = AddVendorName(vendorName);
			int nameIndex = AddFeatureName(featureName);
			int featureIndex = this.featureList.Add(vendorIndex, nameIndex);
			
			int userIndex = AddUserName(userName);

			// 結果」の審査
			return new AddNamesResult(vendorIndex, featureIndex, userIndex);
		}

	}

	struct AddNamesResult {
		internal int VendorIndex;
		internal int FeatureIndex;
		internal int UserIndex;
		internal bool Result;
		internal AddNamesResult(int vendorIndex, int featureIndex, int userIndex) {
			this.VendorIndex = vendorIndex;
			this.FeatureIndex = featureIndex;
			this.UserIndex = userIndex;
			// True only when all three indices are non-negative, that is, when no argument was
			// null or empty.
			this.Result = (vendorIndex >= 0) && (featureIndex >= 0) && (userIndex >= 0);
		}
	}
	#endregion

	struct GetUsedCountResult {
		internal double Average;
		internal int Max;
	}


}
