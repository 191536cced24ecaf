using GalaSoft.MvvmLight;

namespace PictureProcess.ViewModels.Controls
{
    public class MenuControlViewModel : ViewModelBase
    {
        bool _isSave;
        /// <summary>
        /// True while the picture has edits that are not saved.
        /// </summary>
        public bool IsSave
        {
            get { return _isSave; }
            set { Set(ref _isSave, value); }
        }
    }
}
