/*
 * Holds state shared across views: the current interaction mode, a source bitmap and a preview
 * bitmap. Each setter raises PropertyChanged so bindings refresh. The shared instance is the
 * object stored under the "CommonData" key in application resources. Each bitmap property owns the
 * bitmap it stores. Setting a new value disposes the previous one, and reading returns a clone.
 * Callers therefore own, and should dispose, every bitmap they read.
 */
using Utilities.Enums;

namespace PictureProcess
{
    public class CommonData : System.ComponentModel.INotifyPropertyChanged
    {
        public static CommonData Instance
        {
            get
            {
                // Creates nothing: each call returns the object declared in application resources
                // under the key "CommonData".
                return (CommonData)System.Windows.Application.Current.Resources["CommonData"];
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        InteractiveTypes _interactiveType { get; set; }
        /// <summary>
        /// 当前状态。
        /// </summary>
        public InteractiveTypes InteractiveType
        {
            get
            {
                return this._interactiveType;
            }
            set
            {
                this._interactiveType = value;
                RaisePropertyChanged(nameof(this.InteractiveType));
            }
        }

        System.Drawing.Bitmap _sourceBitmap { get; set; }
        /// <summary>
        /// 源图片。
        /// </summary>
        public System.Drawing.Bitmap SourceBitmap
        {
            // Each read clones the stored bitmap, so two reads yield two independent bitmaps; it
            // returns null when nothing has been set.
            get => (System.Drawing.Bitmap)this._sourceBitmap?.Clone();
            set {
                // The previous bitmap is disposed and the passed one is stored as is, so a caller
                // must not dispose a bitmap after assigning it here.
                this._sourceBitmap?.Dispose();
                this._sourceBitmap = value;
                RaisePropertyChanged(nameof(this.SourceBitmap));
                }
        }
        System.Drawing.Bitmap _previewBitmap { get; set; }
        /// <summary>
        /// 预览图片。
        /// </summary>
        public System.Drawing.Bitmap PreviewBitmap
        {
            // Same ownership rules as SourceBitmap: read returns a clone, set disposes the old
            // bitmap.
            get => (System.Drawing.Bitmap)this._previewBitmap?.Clone();
            set {
                this._previewBitmap?.Dispose();
                this._previewBitmap = value;
                RaisePropertyChanged(nameof(this.PreviewBitmap));
                }
        }
    }
}
