/*
 * Holds one recently used character code together with the font it was used in. It also says
 * whether that font is a symbol font, asking UnicodeUtility only on the first read and caching the
 * answer.
 */
using System.Drawing;

namespace Seagull.Text.Symbols
{
    public class RecentCharacter
    {
        private int _character;
        private Font _font;
        private bool _symbolFontBoolSet;
        private bool _isSymbolFont;

        public RecentCharacter(int character, Font font)
        {
            _character = character;
            _font = font; 
        }
        /// <summary>
        /// Copies the font into a new Font object and takes the cached symbol-font answer from the
        /// source (computing it there if needed), so the copy never queries UnicodeUtility itself.
        /// </summary>
        public RecentCharacter(RecentCharacter recentCharacter)
        {
            _character = recentCharacter.Character;
            _font = new Font(recentCharacter.Font, recentCharacter.Font.Style);
            _isSymbolFont = recentCharacter.IsSymbolFont;
            _symbolFontBoolSet = true;
        }

        public int Character
        {
            get { return _character; }
        }

        public Font Font
        {
            get { return _font; }
        }

        public bool IsSymbolFont
        {
            get
            {
                if (!_symbolFontBoolSet)
                {
                    _isSymbolFont = UnicodeUtility.IsSymbolFont(_font);
                    _symbolFontBoolSet = true;
                }

                return _isSymbolFont;
            }
        }
    }
}
