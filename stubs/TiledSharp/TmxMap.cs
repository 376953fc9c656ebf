// Replacement for the TiledSharp map reader, which no registry here serves (see README). Written from
// the game's calls alone: it reads a Tiled .tmx file's size and its tile layers, whose data must be
// base64 with zlib, the encoding the shipped maps use. Anything else fails loudly.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace TiledSharp
{
    public class TmxMap
    {
        public int Width { get; }
        public int Height { get; }
        public List<TmxLayer> Layers { get; } = new List<TmxLayer>();

        public TmxMap(string path)
        {
            XElement map = XDocument.Load(path).Root;
            if (map == null || map.Name != "map")
                throw new InvalidDataException(path + " is not a Tiled map");
            Width = (int)map.Attribute("width");
            Height = (int)map.Attribute("height");
            foreach (XElement layer in map.Elements("layer"))
                Layers.Add(new TmxLayer((string)layer.Attribute("name"), layer.Element("data"), Width * Height, path));
        }
    }

    public class TmxLayer
    {
        public string Name { get; }
        public List<TmxLayerTile> Tiles { get; } = new List<TmxLayerTile>();

        internal TmxLayer(string name, XElement data, int count, string path)
        {
            Name = name;
            if (data == null || (string)data.Attribute("encoding") != "base64" || (string)data.Attribute("compression") != "zlib")
                throw new InvalidDataException($"{path}: layer '{name}' must hold base64 zlib data");
            using var zlib = new ZLibStream(new MemoryStream(Convert.FromBase64String(data.Value.Trim())), CompressionMode.Decompress);
            using var reader = new BinaryReader(zlib);
            for (int i = 0; i < count; i++)
                // The top three bits are Tiled's flip flags, not part of the tile number.
                Tiles.Add(new TmxLayerTile((int)(reader.ReadUInt32() & 0x1FFFFFFF)));
        }
    }

    public class TmxLayerTile
    {
        /// <summary>0 is an empty cell; other values are 1-based tileset indices.</summary>
        public int Gid { get; }

        public TmxLayerTile(int gid)
        {
            Gid = gid;
        }
    }
}
