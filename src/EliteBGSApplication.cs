using System.Windows;

namespace EliteBGS
{
    public class EliteBGSApplication : Application
    {
    }
}
