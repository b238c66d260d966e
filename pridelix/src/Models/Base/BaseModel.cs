/*
 * Serves as a base for models that need change notification, and adds a bookmark flag.
 */
using Prism.Mvvm;

namespace pridelix.Models.Base
{
    public class BaseModel : BindableBase
    {
        #region Fields
        private bool _isBookMarkSelected;
        #endregion

        #region Properties
        public bool IsBookMarkSelected
        {
            // SetProperty raises PropertyChanged only when the new value differs from the stored
            // one.
            set { SetProperty(ref _isBookMarkSelected, value); }
        }
        #endregion
    }
}
