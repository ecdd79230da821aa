using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EditorData;
using UnityEngine;

namespace CharacterData.AreaEffect
{
	/// <summary>
	/// Area-of-effect shape: tiles placed at local offsets inside a rectangle of width and height
	/// radii around the centre.
	/// </summary>
	[Serializable]
	public class AreaEffectData
		: ScriptableObject, IAreaEffectData, IDataItem
	{
		[SerializeField]
		private float _heightRadius = 0;

		[SerializeField]
		private string _name;

		[SerializeField]
		private List<AreaEffectTileData> _tileData = null;

		[SerializeField]
		private float _widthRadius = 0;


		ReadOnlyCollection<AreaEffectTileData> IAreaEffectData.TileData
		{
			get { return _tileData.AsReadOnly(); }
		}

		public ushort Height
		{
			// Full span is the radius on each side plus the centre tile, for example radius 2
			// gives 2 * 2 + 1 = 5.
			get { return (ushort)( _heightRadius * 2 + 1 ); }
		}

		public string Name
		{
			get { return string.IsNullOrEmpty(_name) ? "Unnamed Area Effects" : _name; }
			set { _name = value; }
		}

		public ushort NumberOfDamageableTiles
		{
			// Counts only the registered tiles, not the whole Width by Height rectangle.
			get { return (ushort)TileData.Count; }
		}

		public List<AreaEffectTileData> TileData
		{
			get { return _tileData ?? ( _tileData = new List<AreaEffectTileData>() ); }
		}

		public ushort Width
		{
			get { return (ushort)( _widthRadius * 2 + 1 ); }
		}

		public IDataItem Copy()
		{
			AreaEffectData newArea = CreateInstance<AreaEffectData>();

			newArea._heightRadius = _heightRadius;
			newArea._name = _name;
			// Tile data is a struct, so the new list holds independent copies of each tile.
			newArea._tileData = new List<AreaEffectTileData>(_tileData);
			newArea._widthRadius = _widthRadius;

			return newArea;
		}

		/// <summary>
		/// Deletes a <see cref="AreaEffectTileData"/> from a given location.
		/// </summary>
		/// <param name="x">The local X coordinate for the tile.</param>
		/// <param name="y">The local Y coordinate for the tile.</param>
		public void DeleteTileData(int x, int y)
		{
			// Coordinates are compared after casting to int, so fractional positions are
			// truncated.
			if (!_tileData.Any(tileData =>
				{ return (int)tileData.LocalTileLocation.x == x && (int)tileData.LocalTileLocation.y == y; } ))
			{
				string message =
					string.Format("There is no tile data defined at the ({0}, {1}) location.", x, y);
				throw new ArgumentException(message);
			}

			// Removes only the first match; RegisterTileData keeps locations unique, so there
			// should be no other.
			_tileData.Remove(
				_tileData.FirstOrDefault(tileData =>
					{ return (int)tileData.LocalTileLocation.x == x && (int)tileData.LocalTileLocation.y == y; } ));
		}

		/// <summary>
		/// Deletes the given <see cref="AreaEffectTileData"/> from the registry.
		/// </summary>
		/// <param name="tileData">The tile data to delete from the registry.</param>
		public void DeleteTileData(AreaEffectTileData tileData)
		{
			DeleteTileData((int)tileData.LocalTileLocation.x, (int)tileData.LocalTileLocation.y);
		}

		/// <summary>
		/// Adds a <see cref="AreaEffectTileData"/> to the registry.
		/// </summary>
		/// <param name="tileData">The tile data to add to the registry.</param>
		public void RegisterTileData(AreaEffectTileData tileData)
		{
			// Checks against the radius on each side of the centre, so for radius 2 the allowed X
			// runs from -2 to 2.
			if (Math.Abs(tileData.LocalTileLocation.x) > _widthRadius)
			{
				string message = string.Format("The given tile data's X position is outside the range of this area effect.\n The area effect's width radius is {0} and the given X coordinate is {1}.",
					_widthRadius,
					tileData.LocalTileLocation.x);
				throw new ArgumentOutOfRangeException(nameof(tileData), message);
			}

			if (Math.Abs(tileData.LocalTileLocation.y) > _heightRadius)
			{
				string message =
					string.Format(
						"The given tile data's Y position is outside the range of this area effect.\n The area effect's height radius is {0} and the given Y coordinate is {1}.",
						_heightRadius,
						tileData.LocalTileLocation.y);
				throw new ArgumentOutOfRangeException(nameof(tileData), message);
			}

			// One tile per location; a duplicate throws instead of replacing the existing tile.
			if (_tileData.Any(x => x.LocalTileLocation == tileData.LocalTileLocation))
			{
				string message = "The given tile data's coordinates are already defined in this area of effect.";
				throw new ArgumentException(message);
			}

			_tileData.Add(tileData);
			return;
		}

		/// <summary>
		/// Sets the height radius for the area effect.
		/// </summary>
		/// <remarks>
		/// This method removes all tile data that will lie outside the new bounds.
		/// </remarks>
		/// <param name="heightRadius">The new height radius for the area effect.</param>
		public void SetHeightRadius(float heightRadius)
		{
			// Tiles are dropped before the radius changes, so shrinking loses tile data that
			// widening again won't restore.
			_tileData.RemoveAll(delegate(AreaEffectTileData x)
				{ return (Math.Abs(x.LocalTileLocation.y) > heightRadius); } );

			_heightRadius = heightRadius;
		}

		/// <summary>
		/// Sets the width radius for the area effect.
		/// </summary>
		/// <remarks>
		/// This method removes all tile data that will lie outside the new bounds.
		/// </remarks>
		/// <param name="widthRadius">The new width radius for the area effect.</param>
		public void SetWidthRadius(float widthRadius)
		{
			// Same pruning as SetHeightRadius, applied on the X axis.
			_tileData.RemoveAll(
				x => ( Math.Abs(x.LocalTileLocation.x) > widthRadius )
			);

			_widthRadius = widthRadius;
		}


		/// <summary>
		/// When no tile list exists this method creates a new list;
		/// </summary>
		private void OnEnable()
		{
			// Assets saved without a list get one on load, so the Register and Delete methods can
			// run.
			if (_tileData == null)
			{
				_tileData = new List<AreaEffectTileData>();
			}
		}
	}
}
