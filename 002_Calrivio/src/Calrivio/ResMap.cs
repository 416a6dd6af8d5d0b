using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace Calrivio
{
	/// <summary>
	/// A battle map, read from its asset bundle: the map art (MapObject, the prefab "map") and the
	/// map's description, the text asset "map":
	///   &lt;map size="W H" grid="G" view="VW VH"&gt;
	///     &lt;layer location="X Y"&gt; rows of cell numbers &lt;/layer&gt; ...
	///     &lt;crystal location="CX CY"/&gt;
	///   &lt;/map&gt;
	/// Sizes and locations are in pixels, 64 to a world unit, except the map's size (W by H cells of
	/// G pixels) and the crystal's location (a cell). Cells count right and down from the first
	/// layer's location. A layer's text gives a number for each of its cells, a line a row from the
	/// top and spaces between the cells; what the numbers mean is the game's.
	/// </summary>
	public class ResMap
	{
		public const float PIXELS_PER_UNIT = 64f;

		public class MapAttribute
		{
			public int		Width;
			public int		Height;
			public float	GridSize = PIXELS_PER_UNIT;
			public Vector2	ViewSize;
			internal Vector2	origin;

			/// <summary>
			/// The world position of the cell (x, y).
			/// </summary>
			public Vector2 convertLocation(float x, float y)
			{
				return (origin + new Vector2(x * GridSize, -y * GridSize)) / PIXELS_PER_UNIT;
			}
		}

		public class Layer
		{
			public Vector2		Location;
			public List<int[]>	Tiles = new List<int[]>();

			/// <summary>
			/// The number of the cell (x, y); -1 outside the rows that the layer gives.
			/// </summary>
			public int getTile(int x, int y)
			{
				if (y < 0 || y >= Tiles.Count || x < 0 || x >= Tiles[y].Length)
				{
					return -1;
				}
				return Tiles[y][x];
			}
		}

		private readonly MapAttribute		attribute	= new MapAttribute();
		private readonly List<Layer>		layers		= new List<Layer>();
		private Vector2						crystalLocation;
		private readonly GameObject			mapObject;

		public ResMap(AssetBundle bundle)
		{
			mapObject = bundle.Load("map", typeof(GameObject)) as GameObject;
			TextAsset text = bundle.Load("map", typeof(TextAsset)) as TextAsset;
			if (text != null && !string.IsNullOrEmpty(text.text))
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(text.text);
				read(doc.DocumentElement);
			}
		}

		private void read(XmlElement map)
		{
			if (map.HasAttribute("size"))
			{
				int[] size = Parser.ParseInt(map.GetAttribute("size"));
				attribute.Width		= size[0];
				attribute.Height	= size[1];
			}
			if (map.HasAttribute("grid"))
			{
				attribute.GridSize = Parser.ParseFloat(map.GetAttribute("grid"))[0];
			}
			if (map.HasAttribute("view"))
			{
				attribute.ViewSize = Parser.ParseVector2(map.GetAttribute("view"));
			}
			foreach (XmlElement layer in map.GetElementsByTagName("layer"))
			{
				Layer read_layer = new Layer { Location = Parser.ParseVector2(layer.GetAttribute("location")) };
				foreach (string row in layer.InnerText.Split('\n'))
				{
					if (row.Trim().Length > 0)
					{
						read_layer.Tiles.Add(Parser.ParseInt(row));
					}
				}
				layers.Add(read_layer);
			}
			foreach (XmlElement crystal in map.GetElementsByTagName("crystal"))
			{
				crystalLocation = Parser.ParseVector2(crystal.GetAttribute("location"));
			}
			if (layers.Count > 0)
			{
				attribute.origin = layers[0].Location;
			}
		}

		public MapAttribute Attribute
		{
			get { return attribute; }
		}

		public List<Layer> Layers
		{
			get { return layers; }
		}

		public Vector2 CrystalLocation
		{
			get { return crystalLocation; }
		}

		public GameObject MapObject
		{
			get { return mapObject; }
		}
	}
}
