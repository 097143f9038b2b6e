/*
 * Plays the HMI runtime around a Clock02 screen. It writes the time into the viewer's tag table
 * and builds a document holding the screen's nine named objects. It then attaches the document,
 * starts the screen, binds its screen tag and calls its two functions, printing the hand angles
 * and the label text.
 */
namespace ValroVo.CustomLogic.Example
{
    using System;
    using System.Globalization;
    using Graphics.Objects.ScriptObjects;
    using Kernel;
    using Kernel.AppClient;
    using Kernel.Tag;

    /// <summary>
    /// Does the HMI runtime's part for screen clock02: feeds the tags, hands the screen its document
    /// and calls its functions. Takes a time of day (hh:mm:ss); the current time when none is given.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // For example, "07:05:09" gives Hours 7, Minutes 5 and Seconds 9; input in any other
            // shape makes ParseExact throw FormatException.
            TimeSpan time = args.Length > 0 ? TimeSpan.ParseExact(args[0], @"hh\:mm\:ss", CultureInfo.InvariantCulture) : DateTime.Now.TimeOfDay;
            // The int widens to double to reach ScriptVar's explicit operator, and the ";0" suffix
            // is the runtime's tag-name form, the same one ScreenTagItem appends.
            ViewerTagManager.SetTagValue("HOUR;0", (ScriptVar)time.Hours);
            ViewerTagManager.SetTagValue("MINUTE;0", (ScriptVar)time.Minutes);
            ViewerTagManager.SetTagValue("SECOND;0", (ScriptVar)time.Seconds);
            ViewerTagManager.SetTagValue("TIME;0", new ScriptVar(time.ToString(@"hh\:mm\:ss")));

            GDocument document = new GDocument(new GWindow());
            // Each object must be in the dictionary before the screen uses it, because
            // getScriptGraphicObjectByName returns null for any name that is not there.
            foreach (string name in new[] { "Rectangle1", "imHour", "Image1", "Rectangle2", "Label2", "imMin", "imSec", "Ellipse1", "Ellipse2" })
            {
                document.Objects[name] = new GObject();
            }

            using (Clock02 screen = new Clock02())
            {
                screen.Document = document;
                screen.Startup(null);
                // The handler is registered before the binding on the next line, so that change is
                // printed.
                screen.RegisterOnScreenTagChanged(screenTag => Console.WriteLine("ScreenTagChanged " + screenTag));
                screen.setScreenTag("iSecTrg", new ScriptTagWrapper("System/SECOND"));

                screen.Func____e3656fe0_8960_4844_863e_1ac1249b49ec(null);
                foreach (string name in new[] { "imHour", "imMin", "imSec" })
                {
                    Console.WriteLine(name + " " + ((GObject)document.Objects[name]).Angle.ToString(CultureInfo.InvariantCulture));
                }

                // The label function takes the tags returned by its matching GetTags method.
                Console.WriteLine("Label2 " + screen.Func____43fb8f38_ce38_4d89_9b93_5953d7da98d0(screen.GetTags43fb8f38_ce38_4d89_9b93_5953d7da98d0()));
                // The "#" prefix marks a screen-tag expression rather than a plain tag name.
                Console.WriteLine("#iSecTrg " + screen.getScreenTagValue("#iSecTrg"));
            }
        }
    }
}
