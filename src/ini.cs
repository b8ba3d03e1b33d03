using System;
using System.Drawing;

namespace Belrilin
{
    /// <summary>
    /// Report settings read from the open data file's Belrilin.ini (util\Belrilin.ini with no file
    /// open) through Program.getFromINI. Keys that are missing keep their defaults; the print
    /// handlers read the other TEXT_REPORT keys themselves.
    /// </summary>
    public static class ini
    {
        private const float DEFAULT_LINE_HEIGHT = 14f;
        private const string DEFAULT_FONT = "Arial";

        /// <summary>
        /// Line pitch of text reports in page units (1/100 inch); 14 fits the default 70 lines
        /// below the 70-unit body margin on a letter page. Key TEXT_REPORT/LINE_HEIGHT.
        /// </summary>
        public static float TEXT_REPORT__LINE_HEIGHT = DEFAULT_LINE_HEIGHT;

        /// <summary>
        /// Font family of text reports. Key TEXT_REPORT/FONT.
        /// </summary>
        public static FontFamily fontFamText = FontFamily.GenericSansSerif;

        /// <summary>
        /// Loads the settings. Returns true also when no INI exists (the defaults apply); false
        /// only after telling the user that the settings could not be read.
        /// </summary>
        public static bool readIniFile()
        {
            try
            {
                TEXT_REPORT__LINE_HEIGHT = Program.getFloatFromINI("TEXT_REPORT", "LINE_HEIGHT", DEFAULT_LINE_HEIGHT);
                string strFont = Program.getFromINI("TEXT_REPORT", "FONT", DEFAULT_FONT);
                try
                {
                    fontFamText = new FontFamily(strFont);
                }
                catch (ArgumentException)
                {
                    Log.log("Font " + strFont + " of TEXT_REPORT FONT not installed, using the default sans-serif font");
                    fontFamText = FontFamily.GenericSansSerif;
                }
                return true;
            }
            catch (Exception e)
            {
                Log.log("readIniFile: " + e.ToString());
                Util.error("Unable to read the report settings (Belrilin.ini): " + e.Message);
                return false;
            }
        }
    }
}
