using System.Windows;

namespace EliteBGS
{
    public partial class EliteBGSApplication : Application
    {
    }
}
