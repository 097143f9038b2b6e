/*
 * Drives an analog clock screen: the Document setter binds the window and the named graphic
 * objects, and a script function reads the HOUR, MINUTE and SECOND tags and turns them into
 * rotation angles for three hand bitmaps. A single screen-level tag variable, iSecTrg, is stored,
 * looked up and resolved to a value by name through setScreenTag, getScreenTag and
 * getScreenTagValue, and each change is announced through the ScreenTagChanging and
 * ScreenTagChanged events. Document must be set before any wrapper property or script function
 * runs, because they read the fields it fills. Each script function has GetTags and GetScreenTags
 * companions that list the tag properties it reads.
 */
namespace ValroVo.CustomLogic
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Graphics.Objects.ScriptObjects;
    using Kernel;
    using Kernel.AppClient;
    using Kernel.Logic;
    using Kernel.Tag;

    public class Clock02 : Graphics.IDocumentLogic, IDisposable
    {
        #region Layer Global Variables Define

        #region Local Script Object wrapper Variable

        /// <summary>
        /// Static, so every instance shares it: each Document assignment overwrites it, and any
        /// instance's Dispose sets it to null for all of them.
        /// </summary>
        private static Graphics.Objects.ScriptObjects.IGWindow m_oWindow;

        #region Variables Defined in Script Editor

        private static bool IsRunningWeb;

        #endregion
        #endregion
        #region Element Script Wrapper Objects

        #region Rectangle1

        private Graphics.Objects.ScriptObjects.IRectangle m_Rectangle1;

        #endregion

        #region imHour

        private Graphics.Objects.ScriptObjects.IBitmap m_imHour;

        #endregion

        #region Image1

        private Graphics.Objects.ScriptObjects.IBitmap m_Image1;

        #endregion

        #region Rectangle2

        private Graphics.Objects.ScriptObjects.IRectangle m_Rectangle2;

        #endregion

        #region Label2

        private Graphics.Objects.ScriptObjects.ILabel m_Label2;

        #endregion

        #region imMin

        private Graphics.Objects.ScriptObjects.IBitmap m_imMin;

        #endregion

        #region imSec

        private Graphics.Objects.ScriptObjects.IBitmap m_imSec;

        #endregion

        #region Ellipse1

        private Graphics.Objects.ScriptObjects.IEllipse m_Ellipse1;

        #endregion

        #region Ellipse2

        private Graphics.Objects.ScriptObjects.IEllipse m_Ellipse2;

        #endregion
        #endregion
        #region Script properties and method wrappers

        /// <summary>
        /// Write-only binding point that fills every element field by looking up its name in the
        /// document. The explicit casts throw InvalidCastException if an object under that name has
        /// a different type, and a null lookup result is stored as null.
        /// </summary>
        public Graphics.Objects.ScriptObjects.IGDocumentWrapper Document
        {
            set
            {
                m_oWindow = value.getWindow();
                this.m_Rectangle1 = (Graphics.Objects.ScriptObjects.IRectangle)value.getScriptGraphicObjectByName("Rectangle1");
                this.m_imHour = (Graphics.Objects.ScriptObjects.IBitmap)value.getScriptGraphicObjectByName("imHour");
                this.m_Image1 = (Graphics.Objects.ScriptObjects.IBitmap)value.getScriptGraphicObjectByName("Image1");
                this.m_Rectangle2 = (Graphics.Objects.ScriptObjects.IRectangle)value.getScriptGraphicObjectByName("Rectangle2");
                this.m_Label2 = (Graphics.Objects.ScriptObjects.ILabel)value.getScriptGraphicObjectByName("Label2");
                this.m_imMin = (Graphics.Objects.ScriptObjects.IBitmap)value.getScriptGraphicObjectByName("imMin");
                this.m_imSec = (Graphics.Objects.ScriptObjects.IBitmap)value.getScriptGraphicObjectByName("imSec");
                this.m_Ellipse1 = (Graphics.Objects.ScriptObjects.IEllipse)value.getScriptGraphicObjectByName("Ellipse1");
                this.m_Ellipse2 = (Graphics.Objects.ScriptObjects.IEllipse)value.getScriptGraphicObjectByName("Ellipse2");
            }
        }

        #region Window

        private static Graphics.Objects.ScriptObjects.IGWindow Window
        {
            get
            {
                return m_oWindow;
            }
        }

        /// <summary>
        /// The window wrappers here and below forward straight to m_oWindow, so they throw
        /// NullReferenceException before Document is set or after Dispose.
        /// </summary>
        private static double Width
        {
            get
            {
                return m_oWindow.Width;
            }
            set
            {
                m_oWindow.Width = value;
            }
        }

        private static double Height
        {
            get
            {
                return m_oWindow.Height;
            }
            set
            {
                m_oWindow.Height = value;
            }
        }

        private static double Left
        {
            get
            {
                return m_oWindow.Left;
            }
            set
            {
                m_oWindow.Left = value;
            }
        }

        private static double Top
        {
            get
            {
                return m_oWindow.Top;
            }
            set
            {
                m_oWindow.Top = value;
            }
        }

        private static string Title
        {
            get
            {
                return m_oWindow.Title;
            }
            set
            {
                m_oWindow.Title = value;
            }
        }

        private static void Maximize()
        {
            m_oWindow.Maximize();
        }

        private static void Minimize()
        {
            m_oWindow.Minimize();
        }

        private static void Restore()
        {
            m_oWindow.Restore();
        }

        private static void Close()
        {
            m_oWindow.Close();
        }

        private static void Print(string title)
        {
            m_oWindow.Print(title);
        }

        #endregion

        #region Rectangle1

        private Graphics.Objects.ScriptObjects.IRectangle Rectangle1
        {
            get
            {
                return m_Rectangle1;
            }
        }






        #endregion

        #region imHour

        private Graphics.Objects.ScriptObjects.IBitmap imHour
        {
            get
            {
                return m_imHour;
            }
        }






        #endregion

        #region Image1

        private Graphics.Objects.ScriptObjects.IBitmap Image1
        {
            get
            {
                return m_Image1;
            }
        }








        #endregion

        #region Rectangle2

        private Graphics.Objects.ScriptObjects.IRectangle Rectangle2
        {
            get
            {
                return m_Rectangle2;
            }
        }






        #endregion

        #region Label2

        private Graphics.Objects.ScriptObjects.ILabel Label2
        {
            get
            {
                return m_Label2;
            }
        }








        #endregion

        #region imMin

        private Graphics.Objects.ScriptObjects.IBitmap imMin
        {
            get
            {
                return m_imMin;
            }
        }






        #endregion

        #region imSec

        private Graphics.Objects.ScriptObjects.IBitmap imSec
        {
            get
            {
                return m_imSec;
            }
        }






        #endregion

        #region Ellipse1

        private Graphics.Objects.ScriptObjects.IEllipse Ellipse1
        {
            get
            {
                return m_Ellipse1;
            }
        }








        #endregion

        #region Ellipse2

        private Graphics.Objects.ScriptObjects.IEllipse Ellipse2
        {
            get
            {
                return m_Ellipse2;
            }
        }








        #endregion
        #endregion
        #region Local Variable

        /// <summary>
        /// Starts as ScriptTagWrapper.Default rather than null, so the setter always has an
        /// existing _Name to compare against.
        /// </summary>
        private ScriptTagWrapper m_iSecTrg = ScriptTagWrapper.Default;

        private ScriptTagWrapper iSecTrg
        {
            get
            {
                return this.m_iSecTrg;
            }

            set
            {
                // Compares by _Name only: a different wrapper with the same name is ignored and
                // raises no events. The order changing, assign, changed lets Changing handlers
                // still see the old tag.
                if (this.m_iSecTrg._Name != value._Name)
                {
                    this.OnScreenTagChanging("iSecTrg");
                    this.m_iSecTrg = value;
                    this.OnScreenTagChanged("iSecTrg");
                }
            }
        }

        #endregion

        #region IScreenTagResolver implementation

        public void setScreenTag(string varName, ScriptTagWrapper tag)
        {
            // The ToUpper comparison makes the lookup case-insensitive, so "iSecTrg", "ISECTRG"
            // and "isectrg" all set the same variable, and any other name is silently ignored.
            if (varName.ToUpper() == "ISECTRG")
            {
                this.iSecTrg = tag;
            }
        }

        public ScriptTagWrapper getScreenTag(string varName)
        {
            if (varName.ToUpper() == "ISECTRG")
            {
                return this.iSecTrg;
            }

            // Any name other than iSecTrg yields null, and getScreenTagValue relies on that to
            // fail and return null.
            return null;
        }

        public object getScreenTagValue(string screenTagExpr)
        {
            try
            {
                // Without a dot the whole expression is the variable name. With dots the first
                // segment names the variable and the rest are carried over as member parts.
                string[] exprParts = new string[] { screenTagExpr };
                if (screenTagExpr.Contains('.'))
                {
                    exprParts = screenTagExpr.Split('.');
                }

                // Keeps only the text after the last '/' of the tag's name. For example,
                // "#iSecTrg.Value" on a tag named "Area/Clock/Sec" gives "Sec", and the loop below
                // turns it into "Sec.Value".
                string val = getScreenTag(exprParts[0].Replace("#", ""))._Name.Split('/').Last();
                if (exprParts.Length > 1)
                {
                    for (int i = 1; i < exprParts.Length; i++)
                    {
                        val += "." + exprParts[i];
                    }
                }

                // The rebuilt "tagname.member" string is handed to
                // ScreenTagItem.NormalizeRuntimeCall, and its result is returned as is.
                return ScreenTagItem.NormalizeRuntimeCall(val);
            }
            catch
            {
            }

            // Reached when anything above throws. For example, an unknown variable or an empty
            // expression makes getScreenTag return null, and reading _Name on it throws, so the
            // caller gets null instead of an exception.
            return null;
        }
        #endregion

        #region IDocumentLogic implementation

        public event Graphics.ScreenTagChangingHandler ScreenTagChanging;
        /// <summary>
        /// When handlers already exist, any registration matching this one is removed first, so
        /// registering the same handler twice leaves it subscribed once.
        /// </summary>
        public void RegisterOnScreenTagChanging(Graphics.ScreenTagChangingHandler handler)
        {
            if (ScreenTagChanging == null)
            {
                ScreenTagChanging += handler;
            }
            else
            {
                this.UnregisterOnScreenTagChanging(handler);
                ScreenTagChanging += handler;
            }
        }

        public void UnregisterOnScreenTagChanging(Graphics.ScreenTagChangingHandler handler)
        {
            if (ScreenTagChanging != null)
            {
                // GetInvocationList returns a snapshot array, so removing from the event inside
                // the loop does not disturb the iteration. Every matching entry is removed, not
                // just the first.
                foreach (Delegate target in ScreenTagChanging.GetInvocationList())
                {
                    // Matches on method and target object rather than delegate identity, so a
                    // fresh delegate for the same method on the same instance counts as the same
                    // handler.
                    if ((target.Method == handler.Method)
                              && (target.Target == handler.Target))
                    {
                        ScreenTagChanging -= (Graphics.ScreenTagChangingHandler)target;
                    }
                }
            }
        }

        private void OnScreenTagChanging(string screenTag)
        {
            if (ScreenTagChanging != null)
            {
                // Handlers run synchronously before iSecTrg is reassigned.
                ScreenTagChanging(screenTag);
            }
        }

        public event Graphics.ScreenTagChangedHandler ScreenTagChanged;
        /// <summary>
        /// Same de-duplicating registration scheme as RegisterOnScreenTagChanging, applied to the
        /// Changed event.
        /// </summary>
        public void RegisterOnScreenTagChanged(Graphics.ScreenTagChangedHandler handler)
        {
            if (ScreenTagChanged == null)
            {
                ScreenTagChanged += handler;
            }
            else
            {
                this.UnregisterOnScreenTagChanged(handler);
                ScreenTagChanged += handler;
            }
        }

        public void UnregisterOnScreenTagChanged(Graphics.ScreenTagChangedHandler handler)
        {
            if (ScreenTagChanged != null)
            {
                foreach (Delegate target in ScreenTagChanged.GetInvocationList())
                {
                    if ((target.Method == handler.Method)
                              && (target.Target == handler.Target))
                    {
                        ScreenTagChanged -= (Graphics.ScreenTagChangedHandler)target;
                    }
                }
            }
        }

        private void OnScreenTagChanged(string screenTag)
        {
            if (ScreenTagChanged != null)
            {
                // Raised after the new tag is stored, so handlers can read the updated iSecTrg.
                ScreenTagChanged(screenTag);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The null checks allow Dispose on an instance whose Document was never set, or whose
        /// lookups returned null.
        /// </summary>
        public void Dispose()
        {
            if (this.Rectangle1 != null)
            {
                this.Rectangle1.Dispose();
            }

            if (this.imHour != null)
            {
                this.imHour.Dispose();
            }

            if (this.Image1 != null)
            {
                this.Image1.Dispose();
            }

            if (this.Rectangle2 != null)
            {
                this.Rectangle2.Dispose();
            }

            if (this.Label2 != null)
            {
                this.Label2.Dispose();
            }

            if (this.imMin != null)
            {
                this.imMin.Dispose();
            }

            if (this.imSec != null)
            {
                this.imSec.Dispose();
            }

            if (this.Ellipse1 != null)
            {
                this.Ellipse1.Dispose();
            }

            if (this.Ellipse2 != null)
            {
                this.Ellipse2.Dispose();
            }

            // Clearing the static window also affects other instances that still use it.
            m_oWindow = null;
        }
        #endregion
        #endregion
        #region Script functions

        public void Func____e3656fe0_8960_4844_863e_1ac1249b49ec(ILogicalUnit sender)
        {
            // Six degrees per minute, so 60 minutes make 360. For example, MINUTE 30 gives 180.
            double minutesAngle = (double)((ScriptVar)ViewerTagManager.GetTagProperty("MINUTE;0", true).ValueScript * (ScriptVar)6D);
            // Thirty degrees per hour plus half a degree per minute, so the hour hand moves
            // smoothly between marks. For example, HOUR 3 and MINUTE 30 give 90 + 15 = 105.
            double hoursAngle = (double)(((ScriptVar)ViewerTagManager.GetTagProperty("HOUR;0", true).ValueScript * (ScriptVar)30D) + ((ScriptVar)ViewerTagManager.GetTagProperty("MINUTE;0", true).ValueScript * (ScriptVar)0.5D));
            // Six degrees per second, reduced by a fixed 36. For example, SECOND 10 gives 60 - 36
            // = 24.
            double secAngle = (double)((ScriptVar)ViewerTagManager.GetTagProperty("SECOND;0", true).ValueScript * (ScriptVar)6D) - 36;
            ((Graphics.Objects.ScriptObjects.IAbstractGObjectRotatable)(this.imSec)).Angle = secAngle;
            ((Graphics.Objects.ScriptObjects.IAbstractGObjectRotatable)(this.imMin)).Angle = minutesAngle;
            ((Graphics.Objects.ScriptObjects.IAbstractGObjectRotatable)(this.imHour)).Angle = hoursAngle;
        }
        public ITagProperty[] GetTagse3656fe0_8960_4844_863e_1ac1249b49ec()
        {
            // Lists the three tags the angle function reads, in the fixed order MINUTE, HOUR,
            // SECOND. If a lookup throws, the slots after it stay null and the array is still
            // returned.
            ITagProperty[] ret = new ITagProperty[3];
            try
            {
                ret[0] = ViewerTagManager.GetTagProperty("MINUTE;0", true);
                ret[1] = ViewerTagManager.GetTagProperty("HOUR;0", true);
                ret[2] = ViewerTagManager.GetTagProperty("SECOND;0", true);
            }
            catch (System.Exception)
            {
                // Ignore any tag related error.
            }

            return ret;
        }
        public ITagProperty[] GetScreenTagse3656fe0_8960_4844_863e_1ac1249b49ec()
        {
            // The angle function uses no screen tags, so an empty array is returned.
            return new ITagProperty[] {};
        }
        public object Func____43fb8f38_ce38_4d89_9b93_5953d7da98d0(ITagProperty[] Dynamic_Tag_Var_For_Script)
        {
            // Reads only element 0. GetTags43fb8f38_ce38_4d89_9b93_5953d7da98d0 lists just the
            // TIME;0 property, so an empty array passed here would throw IndexOutOfRangeException.
            return (Dynamic_Tag_Var_For_Script[0].ValueScript);
        }
        public ITagProperty[] GetTags43fb8f38_ce38_4d89_9b93_5953d7da98d0()
        {
            // One-element list, so the paired function's index 0 refers to TIME;0.
            return new ITagProperty[] { ViewerTagManager.GetTagProperty("TIME;0", true) };
        }
        public ITagProperty[] GetScreenTags43fb8f38_ce38_4d89_9b93_5953d7da98d0()
        {
            return new ITagProperty[] { };
        }
        #endregion
        #region Auto-Generated script functions by HMI

        #endregion
        #region Script functions called by server

        /// <summary>
        /// This function is used for startup(Client side)
        /// </summary>
        public void Startup(ILogicalUnit sender)
        {
            // All client-side startup work is handed to RunServiceClientHelper under the name
            // "Startup". Nothing else in the class runs here.
            RunServiceClientHelper.RunServiceClient("Startup");
        }
        #endregion
    }
}
