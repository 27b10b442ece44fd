using System;
using System.Drawing;
using System.Windows.Forms;

namespace OfficeExportWizardAddin
{
	/// <summary>
	/// Holds one named set of text formatting that can be compared with another, reduced to what
	/// differs from it, and written out as a CSS class rule; each setting has a neutral value
	/// meaning "leave unchanged".
	/// </summary>
	public class TextStyle
	{		
		/// <summary>
		/// None leaves the effect unspecified and emits no CSS; On and Off each emit an explicit
		/// declaration in ToString.
		/// </summary>
		public enum TextEffectStatus
		{
			None,
			On,
			Off
		};

		/// <summary>
		/// Member names are lowercase so that ToString can write Align.ToString() directly as the
		/// CSS text-align keyword.
		/// </summary>
		public enum TextAlignStatus
		{
			none,
			center,
			left,
			right,
			justify
		}

		/// <summary>
		/// Unchanged means no list-style-type declaration is written, while None writes
		/// "list-style-type: none".
		/// </summary>
		public enum ListStyle
		{
			Unchanged,
			None,
			Decimal,
			LowerAlpha,
			LowerRoman,
			UpperAlpha,
			UpperRoman,
			Circle,
			Disc,
			Square
		}

		public enum FontFamily
		{
			None,
			Serif,
			SansSerif,
			Cursive,
			Fantasy,
			Monospace
		}

		public enum StyleOutputMode
		{
			Screen,
			Print
		}

		/// <summary>
		/// Generic families map to CSS keywords; None and any other value give an empty string, and
		/// ToString never passes None here.
		/// </summary>
		public static string FontFamilyCSSName(FontFamily family)
		{
			switch (family)
			{
				case FontFamily.Cursive: return "cursive";
				case FontFamily.Fantasy: return "fantasy";
				case FontFamily.Monospace: return "monospace";
				case FontFamily.SansSerif: return "sans-serif";
				case FontFamily.Serif: return "serif";
				default: return "";
			}
		}

		/// <summary>
		/// Unchanged and any unlisted value fall through to an empty string; ToString only calls
		/// this when the style is not Unchanged.
		/// </summary>
		public static string ListStyleCSSName(ListStyle style)
		{
			switch(style)
			{
				case ListStyle.Decimal: return "decimal";
				case ListStyle.LowerAlpha: return "lower-alpha";
				case ListStyle.LowerRoman: return "lower-roman";
				case ListStyle.UpperAlpha: return "upper-alpha";
				case ListStyle.UpperRoman: return "upper-roman";
				case ListStyle.Circle: return "circle";
				case ListStyle.Disc: return "disc";
				case ListStyle.Square: return "square";
				case ListStyle.None: return "none";
				default:
				case ListStyle.Unchanged: return "";
			}
		}
		

		string _name = "";
		string _fontName = null;
		/// <summary>
		/// A negative size means unset; ToString writes font-size only for values of zero or more.
		/// </summary>
		int _fontSize = -1;
		WebColor _fontColor = null;
		WebColor _backgroundColor = null;

		/// <summary>
		/// Used by the BackgroundColor getter whenever no explicit background colour has been set.
		/// </summary>
		WebColor _defaultBackgroundColor = null;

		FontFamily _genericFontFamily = FontFamily.None;
		TextEffectStatus _statusBold = TextEffectStatus.None;
		TextEffectStatus _statusItalic = TextEffectStatus.None;
		TextEffectStatus _statusUnderline = TextEffectStatus.None;
		TextEffectStatus _statusShadow = TextEffectStatus.None;
		TextEffectStatus _statusEmboss = TextEffectStatus.None;
		TextEffectStatus _statusSuperScript = TextEffectStatus.None;
		/// <summary>
		/// Has no initializer but still starts as None, because None is the first enum member and
		/// so the default value.
		/// </summary>
		TextEffectStatus _statusSubScript;
     	TextAlignStatus _statusAlign = TextAlignStatus.none;
		ListStyle _listStyle = ListStyle.Unchanged;
     
		public TextStyle(string name)
		{
			Name = name;
		}

		/// <summary>
		/// Copies the formatting values, with a new WebColor for the font colour so the copy can
		/// change it without affecting the original. Name and both background colours are not
		/// copied, so Name keeps its initial empty string. Emboss is assigned before Shadow and
		/// SubScript before SuperScript, so the exclusion rules in those setters cannot undo a
		/// value copied earlier.
		/// </summary>
		public TextStyle(TextStyle orig)
		{
			Bold = orig.Bold;
			Italic = orig.Italic;
			Underline = orig.Underline;
			Emboss = orig.Emboss;
			Shadow = orig.Shadow;
			SubScript = orig.SubScript;
			SuperScript = orig.SuperScript;
			FontColor = orig.FontColor == null ? null : new WebColor(orig.FontColor);
			FontName = orig.FontName;
			FontSize = orig.FontSize;
			GenericFontFamily = orig.GenericFontFamily;
			Align = orig.Align;
			ListItemStyle = orig.ListItemStyle;
		}

		public TextStyle(TextStyle orig, string name) : this(orig)
		{
			Name = name;
		}

		/// <summary>
		/// Returns a style holding only the settings in which this style differs from ts, with
		/// every matching setting reset to its neutral value. For example, if this is Bold On at
		/// size 12 and ts is Bold On at size 10, the result has Bold None and FontSize 12. Font
		/// colours are compared by RGB value through the WebColor operator. When ts is null, the
		/// result is a full copy under the new name.
		/// </summary>
		public TextStyle Difference(TextStyle ts, string newName)
		{
			if (ReferenceEquals(ts, null))
			{
				return new TextStyle(this, newName);
			}

			TextStyle diff = new TextStyle(newName);

			diff.Bold = Bold == ts.Bold ? TextEffectStatus.None : Bold;
			diff.Emboss = Emboss == ts.Emboss ? TextEffectStatus.None : Emboss;
			diff.Italic = Italic == ts.Italic ? TextEffectStatus.None : Italic;
			diff.Align = Align == ts.Align ? TextAlignStatus.none : Align;
			diff.Shadow = Shadow == ts.Shadow ? TextEffectStatus.None : Shadow;
			diff.SubScript = SubScript == ts.SubScript ? TextEffectStatus.None : SubScript;
			diff.SuperScript = SuperScript == ts.SuperScript ? TextEffectStatus.None : SuperScript;
			diff.Underline = Underline == ts.Underline ? TextEffectStatus.None : Underline;
			diff.FontColor = (FontColor == ts.FontColor || FontColor == null) ? null : new WebColor(FontColor.R, FontColor.G, FontColor.B);
			diff.FontName = FontName == ts.FontName ? null : FontName;
			diff.FontSize = FontSize == ts.FontSize ? -1 : FontSize;
			diff.GenericFontFamily = GenericFontFamily == ts.GenericFontFamily ? FontFamily.None : GenericFontFamily;
			diff.ListItemStyle = ListItemStyle == ts.ListItemStyle ? ListStyle.Unchanged : ListItemStyle;

			return diff;
		}

		/// <summary>
		/// True when every formatting setting is at its neutral value, as left by Difference for
		/// two equal styles; Name and background colours are not checked.
		/// </summary>
		public bool IsZeroStyle 
		{
			get 
			{
				if(Bold == TextEffectStatus.None && Emboss == TextEffectStatus.None &&
					Italic == TextEffectStatus.None && Shadow == TextEffectStatus.None &&
					SubScript == TextEffectStatus.None && SuperScript == TextEffectStatus.None &&
					Underline == TextEffectStatus.None && Align == TextAlignStatus.none &&
					FontColor == null && FontName == null && FontSize == -1 &&
					GenericFontFamily == FontFamily.None && ListItemStyle == ListStyle.Unchanged)
				{
					return true;
				}

				return false;
			}
		}
	
		public string Name 
		{
			get { return _name; }
			set { _name = value; }
		}

		public string FontName
		{
			get { return _fontName; }
			set { _fontName = value; }
		}

		public int FontSize
		{
			get { return _fontSize; }
			set { _fontSize = value; }
		}

		public WebColor FontColor
		{
			get { return _fontColor; }
			set { _fontColor = value; }
		}

		public WebColor BackgroundColor
		{
			// Falls back to DefaultBackgroundColor, so ToString writes a background even for a
			// style that never set one, provided a default exists.
			get 
			{
				if (_backgroundColor == null)
				{
					return DefaultBackgroundColor;
				}

				return _backgroundColor;
			}
			set 
			{ 
				_backgroundColor = value; 
			}
		}

		public WebColor DefaultBackgroundColor
		{
			get { return _defaultBackgroundColor; }
			set { _defaultBackgroundColor = value; }
		}

		public FontFamily GenericFontFamily
		{
			get { return _genericFontFamily; }
			set { _genericFontFamily = value; }
		}

		public TextEffectStatus Bold
		{
			get { return _statusBold; }
			set { _statusBold = value; }
		}

		public TextEffectStatus Italic
		{
			get { return _statusItalic; }
			set { _statusItalic = value; }
		}

		public TextEffectStatus Underline
		{
			get { return _statusUnderline; }
			set { _statusUnderline = value; }
		}

		/// <summary>
		/// Turning shadow on forces emboss Off, so the two effects are never both On through these
		/// setters.
		/// </summary>
		public TextEffectStatus Shadow
		{
			get { return _statusShadow; }
			set 
			{ 
				_statusShadow = value;
				if (value == TextEffectStatus.On)
				{
					_statusEmboss = TextEffectStatus.Off;
				}
			}
		}

		public TextEffectStatus Emboss
		{
			get { return _statusEmboss; }
			set 
			{ 
				_statusEmboss = value;
				if (value == TextEffectStatus.On)
				{
					_statusShadow = TextEffectStatus.Off;
				}
			}
		}

		/// <summary>
		/// Turning superscript on resets subscript to None rather than Off, so the cleared flag
		/// cannot trigger the "vertical-align: baseline" branch in ToString.
		/// </summary>
		public TextEffectStatus SuperScript
		{
			get { return _statusSuperScript; }
			set 
			{ 
				_statusSuperScript = value;
				if (value == TextEffectStatus.On)
				{
					_statusSubScript = TextEffectStatus.None;
				}
			}
		}

		public TextEffectStatus SubScript
		{
			get { return _statusSubScript; }
			set 
			{ 
				_statusSubScript = value;
				if (value == TextEffectStatus.On)
				{
					_statusSuperScript = TextEffectStatus.None;
				}
			}
		}

		public TextAlignStatus Align
		{
			get { return _statusAlign; }
			set { _statusAlign = value; }
		}

		public ListStyle ListItemStyle
		{
			get { return _listStyle; }
			set { _listStyle = value; }
		}

		public override string ToString()
		{
			return ToString(StyleOutputMode.Screen);
		}

		/// <summary>
		/// Builds a CSS rule of the form ".Name { ... }", one declaration per line, and writes only
		/// the settings that are not neutral. Print mode leaves out the text colour but still
		/// writes the background colour.
		/// </summary>
		public string ToString(StyleOutputMode mode)
		{
			System.Text.StringBuilder txt = new System.Text.StringBuilder();
			txt.Append("." + Name + Environment.NewLine);
			txt.Append("{" + Environment.NewLine); 

			if (FontColor != null && mode != StyleOutputMode.Print)
			{
				txt.Append("\tcolor: " + FontColor.ToString() + ";" + Environment.NewLine);
			}
	
			// With no generic family, a named font gets sans-serif as its fallback. For example,
			// FontName "Arial" with GenericFontFamily Serif gives font-family: "Arial", serif;.
			if (GenericFontFamily == FontFamily.None)
			{
				//do not change default font
				if (FontName != null)
				{
					txt.Append("\tfont-family: \"" + FontName + "\", " + FontFamilyCSSName(FontFamily.SansSerif) + ";" + Environment.NewLine);//necessary for non-standard fonts
				}
			}
			else
			{
				if (FontName == null)
				{
					txt.Append("\tfont-family: " + FontFamilyCSSName(GenericFontFamily) + ";" + Environment.NewLine);
				}
				else
				{
					txt.Append("\tfont-family: \"" + FontName + "\", " + FontFamilyCSSName(GenericFontFamily) + ";" + Environment.NewLine);
				}
			}

			if (FontSize >= 0)
			{
				txt.Append("\tfont-size: " + FontSize.ToString() + "pt;" + Environment.NewLine);				
			}

			if (Italic == TextEffectStatus.On)
			{
				txt.Append("\tfont-style: italic;" + Environment.NewLine);
			}
			else if (Italic == TextEffectStatus.Off)
			{
				txt.Append("\tfont-style: normal;" + Environment.NewLine);
			}

			if (Bold == TextEffectStatus.On)
			{
				txt.Append("\tfont-weight: bold;" + Environment.NewLine);
			}
			else if (Bold == TextEffectStatus.Off)
			{
				txt.Append("\tfont-weight: normal;" + Environment.NewLine);
			}

			if (Underline == TextEffectStatus.On)
			{
				txt.Append("\ttext-decoration: underline;" + Environment.NewLine);
			}
			else if (Underline == TextEffectStatus.Off)
			{
				txt.Append("\ttext-decoration: none;" + Environment.NewLine);
			}

			if (Align != TextAlignStatus.none)
			{
				txt.Append("\ttext-align: " + Align.ToString() + ";" + Environment.NewLine);
			}

			//NOTE: TextEffectStatus.Off sets the vertical-align to baseline 
			//no matter whether the SubScript or SuperScript is tested
			//(because there is only one vertical-align setting for the css layout property)

			if (SuperScript == TextEffectStatus.On)
			{
				txt.Append("\tvertical-align: super;" + Environment.NewLine);
			}
			else if (SubScript == TextEffectStatus.On)
			{
				txt.Append("\tvertical-align: sub;" + Environment.NewLine);
			}
			else if (SuperScript == TextEffectStatus.Off || SubScript == TextEffectStatus.Off)
			{
				txt.Append("\tvertical-align: baseline;" + Environment.NewLine);
			}

			// Reads the property rather than the field, so the default background colour applies
			// here.
			if (BackgroundColor != null)
			{
				txt.Append("\tbackground-color: " + BackgroundColor.ToString() + ";" + Environment.NewLine);
			}

			if (ListItemStyle != ListStyle.Unchanged)
			{
				txt.Append("\tlist-style-type: " + ListStyleCSSName(ListItemStyle) + ";" + Environment.NewLine);
			}

			txt.Append("}" + Environment.NewLine);

			return txt.ToString();
		}

		/// <summary>
		/// Compares formatting only: Name and the background colours are ignored. Font colours
		/// compare by RGB value, and two null styles count as equal.
		/// </summary>
		public static bool operator ==(TextStyle lhs, TextStyle rhs)
		{
			if ((object)lhs == null && (object)rhs == null)
				return true;
			if ((object)lhs == null || (object)rhs == null)
				return false;

			if (lhs.FontName != rhs.FontName)
				return false;
			if (lhs.FontSize != rhs.FontSize)
				return false;
			if (lhs.FontColor != rhs.FontColor)
				return false;
			if (lhs.GenericFontFamily != rhs.GenericFontFamily)
				return false;
			if (lhs.Bold != rhs.Bold)
				return false;
			if (lhs.Italic != rhs.Italic)
				return false;
			if (lhs.Underline != rhs.Underline)
				return false;
			if (lhs.Shadow != rhs.Shadow)
				return false;
			if (lhs.Emboss != rhs.Emboss)
				return false;
			if (lhs.SuperScript != rhs.SuperScript)
				return false;
			if (lhs.SubScript != rhs.SubScript)
				return false;
			if (lhs.Align != rhs.Align)
				return false;
			if (lhs.ListItemStyle != rhs.ListItemStyle)
				return false;
			return true;
		}

		public static bool operator !=(TextStyle lhs, TextStyle rhs)
		{
			return !(lhs == rhs);
		}

		/// <summary>
		/// Delegates to the == operator, so Equals and == agree, and any object that is not a
		/// TextStyle is unequal.
		/// </summary>
		public override bool Equals(object o)
		{
			if (o == null || !(o is TextStyle))
				return false;

			return (this == (TextStyle)o);
		}

		/// <summary>
		/// Built from the formatting that == compares, so equal styles share a hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return (FontName == null ? 0 : FontName.GetHashCode()) ^ FontSize ^ (FontColor == null ? 0 : FontColor.GetHashCode())
				^ ((int)Bold << 2) ^ ((int)Italic << 4) ^ ((int)Underline << 6) ^ ((int)Align << 8) ^ ((int)ListItemStyle << 12);
		}
	}

	/// <summary>
	/// Wraps a System.Drawing.Color that always has full alpha, because every path builds it with
	/// Color.FromArgb(r, g, b).
	/// </summary>
	public class WebColor
	{
		private Color _color;

		public WebColor()
			: this(0, 0, 0)
		{
		}

		public WebColor(byte r, byte g, byte b)
		{
			_color = Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// Unpacks a packed integer whose lowest byte is red, with green in the next byte and blue
		/// in the one above it. For example, 0x00FF8000 gives R=0x00, G=0x80, B=0xFF, written as
		/// "#0080FF". The top byte is ignored.
		/// </summary>
		public WebColor(int c)
			: this((byte)(c & 0xFF), (byte)((c >> 8) & 0xFF), (byte)((c >> 16) & 0xFF))
		{
		}

		/// <summary>
		/// Copies the RGB values into a new WebColor, so later channel changes on either object do
		/// not affect the other.
		/// </summary>
		public WebColor(WebColor orig)
			: this(orig.R, orig.G, orig.B)
		{
		}

		public byte R
		{
			get { return _color.R; }
			// Color is immutable, so each channel setter rebuilds the whole colour while keeping
			// the other two channels.
			set { _color = Color.FromArgb(value, _color.G, _color.B); }
		}

		public byte G
		{
			get { return _color.G; }
			set { _color = Color.FromArgb(_color.R, value, _color.B); }
		}

		public byte B
		{
			get { return _color.B; }
			set { _color = Color.FromArgb(_color.R, _color.G, value); }
		}
				
		/// <summary>
		/// Writes the colour as a CSS hex value with two uppercase digits per channel, such as
		/// "#FF0000" for pure red.
		/// </summary>
		public override string ToString()
		{
			return "#" + _color.R.ToString("X2") + _color.G.ToString("X2") + _color.B.ToString("X2");
		}

		public override bool Equals(object o)
		{
			if (o == null || !(o is WebColor))
				return false;

			return (this == (WebColor)o);
		}

		/// <summary>
		/// Packs the three channels into 24 bits, so equal colours hash alike and distinct colours
		/// never collide.
		/// </summary>
		public override int GetHashCode()
		{
			return R * 256 * 256 + G * 256 + B;
		}

		/// <summary>
		/// Value equality on the RGB channels, with null equal only to null; TextStyle relies on
		/// this to compare font colours.
		/// </summary>
		public static bool operator ==(WebColor lhs, WebColor rhs)
		{
			if ((object)lhs == null && (object)rhs == null)
				return true;
			if ((object)lhs == null || (object)rhs == null)
				return false;

			return lhs.R == rhs.R && lhs.G == rhs.G && lhs.B == rhs.B;
		}

		public static bool operator !=(WebColor lhs, WebColor rhs)
		{
			return !(lhs == rhs);
		}
	}

	//
	// class Word document
	//

	public class WordDocument : OfficeDocument
	{
		/// <summary>
		/// A public field that these constructors never assign, so it stays null until some other
		/// code sets it.
		/// </summary>
		public OfficeParts TableOfContents;

		public WordDocument(OfficePart parent) : base(parent)
		{
		}

		/// <summary>
		/// Creates a document with a null parent part.
		/// </summary>
		public WordDocument() : this(null)
		{
		}

		public WordDocument(OfficePart parent, MetaInfo m) : base(parent, m)
		{
		}
	}
}
