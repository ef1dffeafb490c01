/*
 * The program's entry: App.xaml merges the LangLib language dictionaries and the page styles into
 * the application resources and opens MainWindow.
 */
using System.Windows;

namespace KeyboardDriver
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
    }
}
