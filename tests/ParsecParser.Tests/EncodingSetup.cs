using System.Runtime.CompilerServices;
using System.Text;

namespace ParsecParser.Tests
{
    static class EncodingSetup
    {
        // RealTimeLogReader reads ISO-8859-15, which .NET Framework has built in and this test
        // host only has through the code pages provider.
        [ModuleInitializer]
        internal static void RegisterCodePages()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }
}
