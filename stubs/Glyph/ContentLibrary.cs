// Stand-in for the Glyph engine: assets by flat name, read from the Content folder next to the program.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Glyph
{
    /// <summary>
    /// A texture is Content/name.png; a split sheet is Content/name-0.png, name-1.png... (one piece per file).
    /// Fonts are one system font at one size per name; effects are plain objects.
    /// </summary>
    public class ContentLibrary
    {
        // texteFlottant is small enough for the intro and ending pages, and the ending's last screen, to fit the screen.
        static readonly Dictionary<string, float> FontSizes = new Dictionary<string, float>
        {
            { "menuPause", 40 }, { "menuPause2", 72 }, { "menuPause3", 28 },
            { "texteFlottant", 16 }, { "actionInterObject", 30 }, { "statusDisplayText", 20 }
        };

        readonly GraphicsDevice _device;
        readonly string _root;
        readonly Dictionary<string, List<Texture2D>> _textures = new Dictionary<string, List<Texture2D>>();
        readonly Dictionary<string, SpriteFont> _fonts = new Dictionary<string, SpriteFont>();
        readonly Dictionary<string, Effect> _effects = new Dictionary<string, Effect>();

        internal ContentLibrary(GraphicsDevice device)
        {
            _device = device;
            _root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content");
        }

        public Texture2D GetTexture(string name)
        {
            return GetTextureSplit(name)[0];
        }

        internal List<Texture2D> GetTextureSplit(string name)
        {
            if (_textures.TryGetValue(name, out var pieces))
                return pieces;

            pieces = new List<Texture2D>();
            var single = Path.Combine(_root, name + ".png");
            if (File.Exists(single))
                pieces.Add(Load(single));
            else
                for (var i = 0; File.Exists(Path.Combine(_root, name + "-" + i + ".png")); i++)
                    pieces.Add(Load(Path.Combine(_root, name + "-" + i + ".png")));

            if (pieces.Count == 0)
                throw new FileNotFoundException("Asset not found: " + name, single);

            _textures[name] = pieces;
            return pieces;
        }

        Texture2D Load(string path)
        {
            using (var stream = File.OpenRead(path))
                return Texture2D.FromStream(_device, stream);
        }

        public SpriteFont GetFont(string name)
        {
            if (!_fonts.TryGetValue(name, out var font))
            {
                if (!FontSizes.TryGetValue(name, out var size))
                    throw new KeyNotFoundException("Font not found: " + name);
                _fonts[name] = font = new SpriteFont(System.Drawing.FontFamily.GenericSansSerif.Name, size);
            }
            return font;
        }

        public Effect GetEffect(string name)
        {
            if (!_effects.TryGetValue(name, out var effect))
                _effects[name] = effect = new Effect(_device);
            return effect;
        }
    }
}
