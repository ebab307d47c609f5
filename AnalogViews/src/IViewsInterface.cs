using System.Windows.Forms;
using Analog.Register;

namespace Analog.Views
{
    /// <summary>
    /// Called by a view when it closes, with the view's name.
    /// </summary>
    public delegate void ClosingView(object data);

    /// <summary>
    /// Kinds of view plug-ins.
    /// </summary>
    public enum ViewType
    {
        GRAPH_VIEW
    }

    /// <summary>
    /// A view plug-in, exported with MEF and opened by name through ViewsMEFHandler.
    /// </summary>
    public interface IViewsInterface
    {
        /// <summary>
        /// returns view type enumeration
        /// </summary>
        ViewType GetViewType { get; }

        /// <summary>
        /// delegate the view calls when it closes
        /// </summary>
        ClosingView ClosingDelegate { get; set; }

        /// <summary>
        /// handler that opened the view
        /// </summary>
        ViewsMEFHandler ViewHandler { get; set; }

        /// <summary>
        /// returns the name of the view
        /// </summary>
        string GetName { get; }

        /// <summary>
        /// Creates and shows the view for the owner window and register class.
        /// </summary>
        bool CreateView(Form owner, RegisterClass rc, int x, int y);

        /// <summary>
        /// closes view; final means the form may be disposed
        /// </summary>
        bool DestroyView(bool final);

        /// <summary>
        /// updates view data
        /// </summary>
        void Update(object obj);

        /// <summary>
        /// moves view to position x, y, on screen
        /// </summary>
        void MoveView(int x, int y);
    }
}
