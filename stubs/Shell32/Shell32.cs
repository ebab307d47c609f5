// Compile-time stand-in for the Shell32 COM interop (Microsoft Shell Controls And Automation), the parts
// AutoUpdate.UnZip uses. The objects come from the Windows shell through ProgID "Shell.Application"; under
// Mono there is no COM, Type.GetTypeFromProgID throws, and the caller's own catch handles it.
namespace Shell32
{
    using System.Collections;

    public interface Folder
    {
        FolderItems Items();

        void CopyHere(object vItem, object vOptions);
    }

    public interface FolderItems : IEnumerable
    {
        int Count { get; }
    }
}
