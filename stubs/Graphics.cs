// Stand-in for the HMI runtime's Graphics assembly: the calls that a host makes on a screen's logic,
// and, in place of the runtime's renderer, a plain document, window and graphic object.
namespace Graphics
{
    using Graphics.Objects.ScriptObjects;
    using Kernel.Tag;

    public delegate void ScreenTagChangingHandler(string screenTag);

    public delegate void ScreenTagChangedHandler(string screenTag);

    public interface IDocumentLogic
    {
        IGDocumentWrapper Document { set; }

        void RegisterOnScreenTagChanging(ScreenTagChangingHandler handler);

        void UnregisterOnScreenTagChanging(ScreenTagChangingHandler handler);

        void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler);

        void UnregisterOnScreenTagChanged(ScreenTagChangedHandler handler);

        void setScreenTag(string varName, ScriptTagWrapper tag);

        ScriptTagWrapper getScreenTag(string varName);

        object getScreenTagValue(string screenTagExpr);
    }
}

namespace Graphics.Objects.ScriptObjects
{
    using System;
    using System.Collections.Generic;

    public interface IGDocumentWrapper
    {
        IGWindow getWindow();

        object getScriptGraphicObjectByName(string name);
    }

    public interface IGWindow
    {
        double Width { get; set; }

        double Height { get; set; }

        double Left { get; set; }

        double Top { get; set; }

        string Title { get; set; }

        void Maximize();

        void Minimize();

        void Restore();

        void Close();

        void Print(string title);
    }

    public interface IRectangle : IDisposable
    {
    }

    public interface IBitmap : IDisposable
    {
    }

    public interface ILabel : IDisposable
    {
    }

    public interface IEllipse : IDisposable
    {
    }

    public interface IAbstractGObjectRotatable
    {
        double Angle { get; set; }
    }

    /// <summary>
    /// A screen's document: its window and its graphic objects by name.
    /// </summary>
    public class GDocument : IGDocumentWrapper
    {
        private readonly IGWindow window;

        public GDocument(IGWindow window)
        {
            this.window = window;
        }

        public Dictionary<string, object> Objects { get; } = new Dictionary<string, object>();

        public IGWindow getWindow()
        {
            return this.window;
        }

        public object getScriptGraphicObjectByName(string name)
        {
            return this.Objects.GetValueOrDefault(name);
        }
    }

    /// <summary>
    /// A window with nothing to draw on: it keeps its place and title, and ignores the rest.
    /// </summary>
    public class GWindow : IGWindow
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public double Left { get; set; }

        public double Top { get; set; }

        public string Title { get; set; }

        public void Maximize()
        {
        }

        public void Minimize()
        {
        }

        public void Restore()
        {
        }

        public void Close()
        {
        }

        public void Print(string title)
        {
        }
    }

    /// <summary>
    /// A graphic object of any kind: it keeps its angle and knows whether it was disposed.
    /// </summary>
    public class GObject : IRectangle, IBitmap, ILabel, IEllipse, IAbstractGObjectRotatable
    {
        public double Angle { get; set; }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            this.IsDisposed = true;
        }
    }
}
