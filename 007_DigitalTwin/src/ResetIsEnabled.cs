/*
 * A content control that overrides the IsEnabled metadata for its own type: the default is true,
 * the change callback is empty, and the coerce callback returns the incoming value unchanged.
 */
using System.Windows;
using System.Windows.Controls;
// 自定义的类
namespace DigitalTwin
{
    public class ResetIsEnabled:ContentControl
    { 
       static ResetIsEnabled()
        {
            IsEnabledProperty.OverrideMetadata(typeof(ResetIsEnabled),

                  new UIPropertyMetadata
                  (
                       true,
                       new PropertyChangedCallback((_, __) =>
                       {
                       }),
                       new CoerceValueCallback((_, x) =>
                       {
                          

                          return x;
                       })
                    ));
              

        }
    }
}
