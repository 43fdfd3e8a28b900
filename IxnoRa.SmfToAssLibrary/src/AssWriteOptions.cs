/*
 * Holds the settings used when writing an ASS script and converts them to and from an XML Options
 * element. These settings are timing adjustments in ticks and in centiseconds, font, four style
 * colors and an encoding number. The constructor that takes an element starts from the field
 * initializer defaults. It overwrites a value only when the matching child or attribute is present
 * and valid, so any missing or malformed piece keeps its default. GetElement writes every value
 * under the same names the constructor looks up, so its output can be read back by that
 * constructor. Each color is kept as one integer packed as 0xBBGGRR and is split into Red, Green
 * and Blue attributes in XML.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace IxnoRa.SmfToAssLibrary
{
    public class AssWriteOptions
    {
        /// <summary>
        /// Reads the first child element called name as an invariant-culture integer. A missing
        /// child, text that is not an integer, or a value outside the Int32 range returns
        /// defaultValue instead of throwing. For example, a Size element holding " 30 " gives 30
        /// because NumberStyles.Integer allows surrounding white space, while "30.5" gives the
        /// default.
        /// </summary>
        private static int GetFromElement(XmlElement element, string name, int defaultValue)
        {
            XmlElement child = element[name];
            if (child == null)
            {
                return defaultValue;
            }
            int answer;
            if (Int32.TryParse(child.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out answer))
            {
                return answer;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads a boolean from an attribute of element itself, not from a child element.
        /// bool.TryParse accepts True or False in any letter case, which matches what GetElement
        /// writes; any other text, or a missing attribute, yields defaultValue.
        /// </summary>
        private static bool GetFromAttribute(XmlElement element, string name, bool defaultValue)
        {
            XmlAttribute attr = element.Attributes[name];
            if (attr == null)
            {
                return defaultValue;
            }
            bool answer;
            if (bool.TryParse(attr.InnerText, out answer))
            {
                return answer;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Returns the text of the first child called name and falls back to defaultValue when that
        /// child is absent. A present but empty element, such as an empty Name, gives an empty
        /// string rather than the default.
        /// </summary>
        private static string GetStringFromElement(XmlElement element, string name, string defaultValue)
        {
            XmlElement child = element[name];
            if (child == null)
            {
                return defaultValue;
            }
            if (child.InnerText == null)
            {
                return defaultValue;
            }
            else
            {
                return child.InnerText;
            }
        }

        /// <summary>
        /// Reads a child element whose Red, Green and Blue attributes must each hold an integer
        /// from 0 to 255, and packs them into one int. If the child or any one attribute is
        /// missing, unparsable or out of range, the whole color falls back to defaultValue; no
        /// single channel is taken on its own.
        /// </summary>
        private static int GetRGBColor(XmlElement element, string name, int defaultValue)
        {
            XmlElement child = element[name];
            if (child == null)
            {
                return defaultValue;
            }
            XmlAttribute redAttr = child.Attributes["Red"];
            if (redAttr == null)
            {
                return defaultValue;
            }
            int red;
            if (!int.TryParse(redAttr.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out red) || red < 0 || 255 < red)
            {
                return defaultValue;
            }
            XmlAttribute blueAttr = child.Attributes["Blue"];
            if (blueAttr == null)
            {
                return defaultValue;
            }
            int blue;
            if (!int.TryParse(blueAttr.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out blue) || blue < 0 || 255 < blue)
            {
                return defaultValue;
            }
            XmlAttribute greenAttr = child.Attributes["Green"];
            if (greenAttr == null)
            {
                return defaultValue;
            }
            int green;
            if (!int.TryParse(greenAttr.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out green) || green < 0 || 255 < green)
            {
                return defaultValue;
            }
            // Blue goes in the high byte and red in the low byte, the 0xBBGGRR order that
            // AssWriter prints after &H. For example Red=255, Green=128, Blue=0 gives 0*65536 +
            // 128*256 + 255 = 33023, which is 0x0080FF.
            return blue * 256 * 256 + green * 256 + red;
        }

        /// <summary>
        /// Tag name this class reads and writes; XmlIO also switches on it to pick the options out
        /// of its root's children.
        /// </summary>
        public const string ElementName = "Options";

        public AssWriteOptions() { }

        /// <summary>
        /// Field initializers have already run when this body starts, so each this.X passed as a
        /// fallback below is the default from the declarations at the end of the class.
        /// </summary>
        public AssWriteOptions(XmlElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            // The name must match exactly, including letter case and any namespace prefix.
            if (element.Name != AssWriteOptions.ElementName)
            {
                throw new ArgumentException(String.Empty, "element");
            }
            this.OffsetByTick = AssWriteOptions.GetFromElement(element, "OffsetByTick", this.OffsetByTick);
            this.OffsetByTime = AssWriteOptions.GetFromElement(element, "OffsetByTime", this.OffsetByTime);
            this.ShowTimingByTick = AssWriteOptions.GetFromElement(element, "ShowTimingByTick", this.ShowTimingByTick);
            this.ShowTimingByTime = AssWriteOptions.GetFromElement(element, "ShowTimingByTime", this.ShowTimingByTime);
            this.HideTimingByTick = AssWriteOptions.GetFromElement(element, "HideTimingByTick", this.HideTimingByTick);
            this.HideTimingByTime = AssWriteOptions.GetFromElement(element, "HideTimingByTime", this.HideTimingByTime);
            this.WipeTimingByTick = AssWriteOptions.GetFromElement(element, "WipeTimingByTick", this.WipeTimingByTick);
            this.WipeTimingByTime = AssWriteOptions.GetFromElement(element, "WipeTimingByTime", this.WipeTimingByTime);
            // Name and Size are child elements of Font while the four style flags are attributes
            // on Font itself; without a Font element all six keep their defaults.
            XmlElement font = element["Font"];
            if (font != null)
            {
                this.FontName = AssWriteOptions.GetStringFromElement(font, "Name", this.FontName);
                this.FontSize = AssWriteOptions.GetFromElement(font, "Size", this.FontSize);
                this.Bold = AssWriteOptions.GetFromAttribute(font, "Bold", this.Bold);
                this.Italic = AssWriteOptions.GetFromAttribute(font, "Italic", this.Italic);
                this.Underline = AssWriteOptions.GetFromAttribute(font, "Underline", this.Underline);
                this.StrikeOut = AssWriteOptions.GetFromAttribute(font, "StrikeOut", this.StrikeOut);
            }
            this.Encoding = AssWriteOptions.GetFromElement(element, "Encoding", this.Encoding);
            this.PrimaryColor = AssWriteOptions.GetRGBColor(element, "PrimaryColor", this.PrimaryColor);
            this.SecondaryColor = AssWriteOptions.GetRGBColor(element, "SecondaryColor", this.SecondaryColor);
            this.OutlineColor = AssWriteOptions.GetRGBColor(element, "OutlineColor", this.OutlineColor);
            this.BackColor = AssWriteOptions.GetRGBColor(element, "BackColor", this.BackColor);
        }

        public XmlElement GetElement(XmlDocument document)
        {
            // Each child is appended and then given its text. The order of appends fixes the
            // element order in the output, which the constructor does not rely on because it looks
            // children up by name.
            XmlElement answer = document.CreateElement(AssWriteOptions.ElementName);
            XmlElement offsetByTick = document.CreateElement("OffsetByTick");
            answer.AppendChild(offsetByTick);
            offsetByTick.InnerText = this.OffsetByTick.ToString(CultureInfo.InvariantCulture);
            XmlElement offsetByTime = document.CreateElement("OffsetByTime");
            answer.AppendChild(offsetByTime);
            offsetByTime.InnerText = this.OffsetByTime.ToString(CultureInfo.InvariantCulture);
            XmlElement showByTick = document.CreateElement("ShowTimingByTick");
            answer.AppendChild(showByTick);
            showByTick.InnerText = this.ShowTimingByTick.ToString(CultureInfo.InvariantCulture);
            XmlElement showByTime = document.CreateElement("ShowTimingByTime");
            answer.AppendChild(showByTime);
            showByTime.InnerText = this.ShowTimingByTime.ToString(CultureInfo.InvariantCulture);
            XmlElement hideByTick = document.CreateElement("HideTimingByTick");
            answer.AppendChild(hideByTick);
            hideByTick.InnerText = this.HideTimingByTick.ToString(CultureInfo.InvariantCulture);
            XmlElement hideByTime = document.CreateElement("HideTimingByTime");
            answer.AppendChild(hideByTime);
            hideByTime.InnerText = this.HideTimingByTime.ToString(CultureInfo.InvariantCulture);
            XmlElement wipeByTick = document.CreateElement("WipeTimingByTick");
            answer.AppendChild(wipeByTick);
            wipeByTick.InnerText = this.WipeTimingByTick.ToString(CultureInfo.InvariantCulture);
            XmlElement wipeByTime = document.CreateElement("WipeTimingByTime");
            answer.AppendChild(wipeByTime);
            wipeByTime.InnerText = this.WipeTimingByTime.ToString(CultureInfo.InvariantCulture);

            XmlElement font = document.CreateElement("Font");
            answer.AppendChild(font);
            XmlElement fontName = document.CreateElement("Name");
            font.AppendChild(fontName);
            fontName.InnerText = this.FontName;
            XmlElement fontSize = document.CreateElement("Size");
            font.AppendChild(fontSize);
            fontSize.InnerText = this.FontSize.ToString(CultureInfo.InvariantCulture);
            // A bool formatted with the invariant culture gives True or False, which
            // GetFromAttribute parses back.
            font.SetAttribute("Bold", this.Bold.ToString(CultureInfo.InvariantCulture));
            font.SetAttribute("Italic", this.Italic.ToString(CultureInfo.InvariantCulture));
            font.SetAttribute("Underline", this.Underline.ToString(CultureInfo.InvariantCulture));
            font.SetAttribute("StrikeOut", this.StrikeOut.ToString(CultureInfo.InvariantCulture));
            
            XmlElement encoding = document.CreateElement("Encoding");
            answer.AppendChild(encoding);
            encoding.InnerText = this.Encoding.ToString(CultureInfo.InvariantCulture);
            XmlElement primaryColor = document.CreateElement("PrimaryColor");
            answer.AppendChild(primaryColor);
            // Unpacks the 0xBBGGRR integer: the remainder by 256 is red, the next byte is green
            // and the third byte is blue. For example, the default 0x00FFFF gives Red 255, Green
            // 255, Blue 0.
            primaryColor.SetAttribute("Red",   (this.PrimaryColor % 256).ToString(CultureInfo.InvariantCulture));
            primaryColor.SetAttribute("Green", (this.PrimaryColor / 256 % 256).ToString(CultureInfo.InvariantCulture));
            primaryColor.SetAttribute("Blue",  (this.PrimaryColor / 256 / 256 % 256).ToString(CultureInfo.InvariantCulture));
            XmlElement secondaryColor = document.CreateElement("SecondaryColor");
            answer.AppendChild(secondaryColor);
            secondaryColor.SetAttribute("Red",   (this.SecondaryColor % 256).ToString(CultureInfo.InvariantCulture));
            secondaryColor.SetAttribute("Green", (this.SecondaryColor / 256 % 256).ToString(CultureInfo.InvariantCulture));
            secondaryColor.SetAttribute("Blue",  (this.SecondaryColor / 256 / 256 % 256).ToString(CultureInfo.InvariantCulture));
            XmlElement outlineColor = document.CreateElement("OutlineColor");
            answer.AppendChild(outlineColor);
            outlineColor.SetAttribute("Red",   (this.OutlineColor % 256).ToString(CultureInfo.InvariantCulture));
            outlineColor.SetAttribute("Green", (this.OutlineColor / 256 % 256).ToString(CultureInfo.InvariantCulture));
            outlineColor.SetAttribute("Blue",  (this.OutlineColor / 256 / 256 % 256).ToString(CultureInfo.InvariantCulture));
            XmlElement backColor = document.CreateElement("BackColor");
            answer.AppendChild(backColor);
            backColor.SetAttribute("Red",   (this.BackColor % 256).ToString(CultureInfo.InvariantCulture));
            backColor.SetAttribute("Green", (this.BackColor / 256 % 256).ToString(CultureInfo.InvariantCulture));
            backColor.SetAttribute("Blue",  (this.BackColor / 256 / 256 % 256).ToString(CultureInfo.InvariantCulture));

            return answer;
        }

        /// <summary>
        /// AssWriter.WriteTrack adds or subtracts the ByTick values on tick positions before
        /// converting them to time. It applies the ByTime values to the resulting centisecond
        /// times.
        /// </summary>
        public int OffsetByTick;
        public int OffsetByTime;
        public int ShowTimingByTick;
        public int ShowTimingByTime;
        public int HideTimingByTick;
        public int HideTimingByTime;
        public int WipeTimingByTick;
        public int WipeTimingByTime;
        public string FontName = "MS Mincho";
        public int FontSize = 24;
        /// <summary>
        /// Colors are packed as 0xBBGGRR, so this default is red 255, green 255, blue 0, and
        /// OutlineColor below is blue 255 alone.
        /// </summary>
        public int PrimaryColor = 0x00ffff;
        public int SecondaryColor = 0xffffff;
        public int OutlineColor = 0xff0000;
        public int BackColor = 0x000000;
        public bool Bold = true;
        public bool Italic = false;
        public bool Underline = false;
        public bool StrikeOut = false;
        public int Encoding = 0x80;
    }
}
