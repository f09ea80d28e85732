/*
 * Stores and reads named settings in the Windows registry under a subkey named by RegistryFolder,
 * in either HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER. Typed overloads turn ints, doubles, bools and
 * composite values into strings and back, and all of them pass through the string Save and Load at
 * the end. The hive used depends on userOnly and IsUserAdmin. Administrators not limited to user
 * scope read and write the machine key. Everyone else writes the user key, and the user value is
 * read over the machine one. Registry errors are swallowed, so Load falls back to defaults and
 * Save does nothing.
 */
using System;
using System.Security.Principal;
using Microsoft.Win32;

namespace Flowgorithm
{
    internal static class Settings
    {
        /// <summary>
        /// Subkey under SOFTWARE (machine) or Software (user) that holds every value; it is public
        /// and writable, so changing it redirects all later reads and writes.
        /// </summary>
        public static string RegistryFolder = "Flowgorithm";

        /// <summary>
        /// Any failure querying the current Windows identity counts as not an administrator, which
        /// sends reads and writes to the per-user key.
        /// </summary>
        public static bool IsUserAdmin()
        {
            try
            {
                WindowsIdentity user = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(user);
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads from the root folder with user scope off; a missing value and a stored empty
        /// string both count as empty.
        /// </summary>
        public static bool IsEmpty(string name)
        {
            return Load(name, "", false) == "";
        }

        /// <summary>
        /// Stored as the three codes joined by commas; the matching Load splits them back.
        /// </summary>
        public static void Save(string subfolder, string name, Flowchart.Style value, bool userOnly)
        {
            Save(subfolder, name, value.TextCode + "," + value.FillCode + "," + value.BorderCode, userOnly);
        }

        /// <summary>
        /// Name and caption are joined by a comma, so a comma inside either one gives more than two
        /// parts and the value will not load back.
        /// </summary>
        public static void Save(string subfolder, string name, ChartShapeConfig value, bool userOnly)
        {
            Save(subfolder, name, value.Name + "," + value.Caption, userOnly);
        }

        public static void Save(string name, string value, bool userOnly)
        {
            Save("", name, value, userOnly);
        }

        /// <summary>
        /// double.ToString here and double.TryParse in Load both use the current culture.
        /// </summary>
        public static void Save(string name, double value, bool userOnly)
        {
            Save("", name, value.ToString(), userOnly);
        }

        public static void Save(string subfolder, string name, double value, bool userOnly)
        {
            Save(subfolder, name, value.ToString(), userOnly);
        }

        public static void Save(string name, int value, bool userOnly)
        {
            Save("", name, value.ToString(), userOnly);
        }

        public static void Save(string name, bool value, bool userOnly)
        {
            Save("", name, value.ToString(), userOnly);
        }

        public static void Save(string subfolder, string name, bool value, bool userOnly)
        {
            Save(subfolder, name, value.ToString(), userOnly);
        }

        public static void Save(string subfolder, string name, int value, bool userOnly)
        {
            Save(subfolder, name, value.ToString(), userOnly);
        }

        public static int Load(string name, int defaultValue, bool userOnly)
        {
            return Load("", name, defaultValue, userOnly);
        }

        /// <summary>
        /// An unparseable stored string falls back to defaultValue; a missing value comes back as
        /// defaultValue's own text and parses to it.
        /// </summary>
        public static int Load(string subfolder, string name, int defaultValue, bool userOnly)
        {
            int result;
            if (!Int32.TryParse(Load(subfolder, name, defaultValue.ToString(), userOnly), out result))
            {
                result = defaultValue;
            }
            return result;
        }

        public static double Load(string name, double defaultValue, bool userOnly)
        {
            return Load("", name, defaultValue, userOnly);
        }

        public static double Load(string subfolder, string name, double defaultValue, bool userOnly)
        {
            double result;
            if (!Double.TryParse(Load(subfolder, name, defaultValue.ToString(), userOnly), out result))
            {
                result = defaultValue;
            }
            return result;
        }

        public static bool Load(string name, bool defaultValue, bool userOnly)
        {
            return Load("", name, defaultValue, userOnly);
        }

        /// <summary>
        /// The result of ASCII.LCase is compared with "false"; any other stored text, including
        /// unreadable text, yields true.
        /// </summary>
        public static bool Load(string subfolder, string name, bool defaultValue, bool userOnly)
        {
            return ASCII.LCase(Load(subfolder, name, defaultValue.ToString(), userOnly)) != "false";
        }

        /// <summary>
        /// Exactly two comma-separated parts are required; otherwise a new ChartShapeConfig built
        /// from defaultValue is returned.
        /// </summary>
        public static ChartShapeConfig Load(string subfolder, string name, ChartShapeConfig defaultValue, bool userOnly)
        {
            string defaultString = defaultValue.Name + "," + defaultValue.Caption;
            string[] strArr = Load(subfolder, name, defaultString, userOnly).Split(',');
            if (strArr.Length != 2)
            {
                return new ChartShapeConfig(defaultValue);
            }

            return new ChartShapeConfig(strArr[0], strArr[1]);
        }

        public static Flowchart.Style Load(string subfolder, string name, Flowchart.Style defaultValue, bool userOnly)
        {
            string defaultString = defaultValue.TextCode + "," + defaultValue.FillCode + "," + defaultValue.BorderCode;
            string[] strArr = Load(subfolder, name, defaultString, userOnly).Split(',');
            // The value needs three parts of exactly six characters each; anything else returns a
            // copy of defaultValue.
            if (strArr.Length != 3)
            {
                return new Flowchart.Style(defaultValue);
            }
            else if (strArr[0].Length != 6 || strArr[1].Length != 6 || strArr[2].Length != 6)
            {
                return new Flowchart.Style(defaultValue);
            }

            return new Flowchart.Style(strArr[0], strArr[1], strArr[2]);
        }

        public static string Load(string name, string defaultValue, bool userOnly)
        {
            return Load("", name, defaultValue, userOnly);
        }

        /// <summary>
        /// A subfolder "Colors" becomes "\Colors", giving the key HKEY_LOCAL_MACHINE\SOFTWARE\ +
        /// RegistryFolder + \Colors.
        /// </summary>
        public static string Load(string subfolder, string name, string defaultValue, bool userOnly)
        {
            if (subfolder != "" && !subfolder.StartsWith("\\"))
            {
                subfolder = "\\" + subfolder;
            }
            var localPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\" + RegistryFolder + subfolder;
            string result = getRegistry(localPath, name, defaultValue);
            // Administrators not limited to user scope get the machine value, or the default,
            // directly.
            if (!userOnly && IsUserAdmin())
            {
                return result;
            }
            var userPath = "HKEY_CURRENT_USER\\Software\\" + RegistryFolder + subfolder;
            // The machine result becomes the default for the user lookup, so a user value
            // overrides the machine one and the machine value covers a missing user value.
            result = getRegistry(userPath, name, result);
            return result;
        }

        /// <summary>
        /// Registry.GetValue returns null when the key is missing and defaultValue when only the
        /// value is missing; both cases, and any exception, leave defaultValue as the result.
        /// </summary>
        public static string getRegistry(string keyName, string valueName, string defaultValue)
        {
            string result = defaultValue;
            try
            {
                object val = Registry.GetValue(keyName, valueName, defaultValue);
                if (val != null)
                {
                    result = val.ToString();
                }
            }
            catch
            {
            }
            return result;
        }

        public static void Save(string subfolder, string name, string value, bool userOnly)
        {
            if (subfolder != "" && !subfolder.StartsWith("\\"))
            {
                subfolder = "\\" + subfolder;
            }
            string keyName;
            // Admins without userOnly write the machine key, which every user's Load also reads as
            // a fallback; everyone else writes only their own user key.
            if (!userOnly && IsUserAdmin())
            {
                keyName = "HKEY_LOCAL_MACHINE\\SOFTWARE\\" + RegistryFolder + subfolder;
            }
            else
            {
                keyName = "HKEY_CURRENT_USER\\Software\\" + RegistryFolder + subfolder;
            }

            try
            {
                // Registry.SetValue creates the key if it does not exist; any exception is
                // ignored, so a save can fail with no sign.
                Registry.SetValue(keyName, name, value);
            }
            catch
            {
            }
        }
    }
}
