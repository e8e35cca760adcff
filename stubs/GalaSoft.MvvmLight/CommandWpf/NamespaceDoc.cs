// Stand-in for MvvmLight's GalaSoft.MvvmLight.CommandWpf namespace (MvvmLight is served by no registry):
// the code imports it and uses nothing from it.
namespace GalaSoft.MvvmLight.CommandWpf
{
    internal class NamespaceDoc
    {
    }
}
