/*
 * Describes one glossary entry as an asset with a title, text, category, two images, a write-once
 * identifier and an unlock level identifier. The static members turn the asset-folder constant
 * into a Resources-relative path and load every entry found there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Glossary
{
	[System.Serializable]
	public class GlossaryData
		: ScriptableObject
	{
		private const string _assetsPath =
			"Assets/_SDT Assets/Data Entry Storage/Glossary/Resources/Glossary";

		[SerializeField]
		private Sprite _bottomImage = null;

		[SerializeField]
		private GlossaryCategory _category = GlossaryCategory.Glossary;

		[SerializeField]
		private Sprite _topImage = null;

		[SerializeField, TextArea(5, 20)]
		private string _description = string.Empty;

		[SerializeField]
		private string _title = string.Empty;

		[SerializeField]
		private string _uniqueIdentifier = string.Empty;

		[SerializeField]
		private string _unlockLevelIdentifier = string.Empty;


		public Sprite BottomImage
		{
			get { return _bottomImage; }
			set { _bottomImage = value; }
		}

		public GlossaryCategory Category
		{
			get { return _category; }
			set { _category = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public static string ResourcesPath
		{
			get
			{
				// Keeps only the segments after the one named "Resources" and joins them with
				// slashes; for the constant above this yields "Glossary".
				List<string> stringPath = _assetsPath.Split('/').ToList();
				bool startBuilding = false;
				StringBuilder path = new StringBuilder();

				foreach (string s in stringPath)
				{
					if (!startBuilding)
					{
						startBuilding = s == "Resources";

						continue;
					}

					path.AppendFormat("/{0}", s);
				}

				// Drops the leading slash added by the first append; this needs at least one
				// segment after "Resources", since removing from an empty builder throws.
				path.Remove(0, 1);

				return path.ToString();
			}
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public Sprite TopImage
		{
			get { return _topImage; }
			set { _topImage = value; }
		}

		public string UniqueIdentifier
		{
			get { return _uniqueIdentifier; }
			set
			{
				// Write-once: a value is stored only while the identifier is null or empty, and
				// later assignments are ignored without error.
				if (string.IsNullOrEmpty(_uniqueIdentifier))
				{
					_uniqueIdentifier = value;
				}
			}
		}

		public string UnlockLevelIdentifier
		{
			get { return _unlockLevelIdentifier; }
			set { _unlockLevelIdentifier = value; }
		}


		/// <summary>
		/// Returns the glossary assets.
		/// </summary>
		public static GlossaryData[] GetAllGlossaryAssets()
		{
			return Resources.LoadAll<GlossaryData>(ResourcesPath);
		}
	}
}
