/*
 * Serves as a base page for product pages: it holds the selected keyboard key and function key
 * ids, plus their KeyLabelParam details, as public fields that derived pages and callers read and
 * write. It also provides overridable hooks with empty or failing defaults, and a helper pair that
 * assigns a backing field and raises PropertyChanged under the calling property's name.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace KeyboardDriver
{
    /// <summary>
    /// 产品页面的基类
    /// </summary>
    public class PageProduct : Page, INotifyPropertyChanged
    {
        #region Fileds
        /// <summary>
        /// 当前选择联的键盘key(此为键盘的ID)
        /// </summary>
        public short KeyboardKeySelectIndex;
        /// <summary>
        /// 当前选择的功能key(此为键盘的ID)
        /// </summary>
        public short FunctionKeySelectIndex;

        /// <summary>
        /// 当前选中的按键
        /// </summary>
        public BelteTor.KeyLabelParam KeySelectBtnInfor;
        /// <summary>
        /// 当前选中的功能按键
        /// </summary>
        public BelteTor.KeyLabelParam FuncSelectBtnInfor;
        #endregion

        #region Init

        #region Templates event
        /// <summary>
        /// 属性改变后提示代价类
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region virtual functions
        /// <summary>
        /// 初始化按键信息 - 使用虚方法以供派生类重写
        /// </summary>
        public virtual void InitButtonInfo()
        {

        }

        /// <summary>
        /// 设置按键功能 - 使用虚方法以供派生类重写
        /// </summary>
        public virtual bool SetKeyButtonFunction()
        {
            // The default reports failure, so only a derived page that overrides this can report
            // that a key function was set.
            return false;
        }

        /// <summary>
        /// 重载键盘显示 - 使用虚方法以供派生类重写
        /// </summary>
        public virtual void ReloadKeyboardLayout()
        {
        }

        #endregion
        #endregion

        #region protected functions
        /// <summary>
        /// 代价类通知函数
        /// </summary>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            // The event is raised only when a handler is attached; the default empty name is
            // passed through unchanged.
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 通过改变值后，触发代价类属性改变事件
        /// </summary>
        protected void SetValue<T>(ref T field, T value, bool setIfDiff = false, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // With setIfDiff false (the default) the field is always assigned and PropertyChanged
            // always fires; with true, assigning 5 over 5 does nothing, and null over null does
            // nothing.
            if (setIfDiff)
            {
                if ((field != null && !field.Equals(value)) || (field == null && value != null))
                {
                    field = value;
                    NotifyPropertyChanged(propertyName);
                }
            }
            else
            {
                field = value;
                NotifyPropertyChanged(propertyName);
            }
        }
        #endregion
    }
}
