/*
 * Holds version elements keyed by the Version parsed from their "number" attribute.
 */
using System;
using System.Collections;
using System.Xml;

namespace RaldaVia.Update {
	public sealed class Versions : DictionaryBase {
		public Versions(XmlElement versions) {
			foreach (XmlElement version in versions.SelectNodes("version")) {
				Add(version);
			}
		}

		/// <summary>
		/// A malformed number makes the Version constructor throw, and Hashtable.Add throws on a
		/// duplicate number.
		/// </summary>
		public void Add(XmlElement versionElement) {
			Version key = new Version(versionElement.GetAttribute("number"));
			InnerHashtable.Add(key, versionElement);
		}

		public bool Contains(Version version) {
			return InnerHashtable.Contains(version);
		}

		public Version GetMax() {
			// Starts at 0.0, so an empty collection returns 0.0.
			Version result = new Version();

			foreach (Version version in Keys) {
				if (version > result) {
					result = version;
				}
			}

			return result;
		}

		/// <summary>
		/// Keeps only strictly newer keys, sorted ascending: keys 1.0, 1.2, 1.1 with 1.0 give [1.1,
		/// 1.2].
		/// </summary>
		public ArrayList GetNewer(Version version) {
			ArrayList result = new ArrayList();

			foreach (Version tempVersion in Keys) {
				if (tempVersion > version) {
					result.Add(tempVersion);
				}
			}

			result.Sort();

			return result;
		}

		public void Remove(Version version) {
			InnerHashtable.Remove(version);
		}

		public void Remove(XmlElement versionElement) {
			Version key = new Version(versionElement.GetAttribute("number"));
			InnerHashtable.Remove(key);
		}

		public XmlElement this[Version version] {
			get {
				// A missing version yields null.
				return InnerHashtable[version] as XmlElement;
			}
		}

		public ICollection Keys {
			get {
				return InnerHashtable.Keys;
			}
		}

		public ICollection Values {
			get {
				return InnerHashtable.Values;
			}
		}
	}
}
