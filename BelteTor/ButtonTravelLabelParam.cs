/*
 * Adds nothing to TravelLabelParam; its empty constructor only runs the base one.
 */
namespace BelteTor
{
    /// <summary>
    /// 配置按钮参数对象
    /// </summary>
    public class ButtonTravelLabelParam : TravelLabelParam
    {
        public ButtonTravelLabelParam()
        {               
        }
    }
}
