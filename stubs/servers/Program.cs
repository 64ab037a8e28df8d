// Stand-in for the outside servers (HTTP host, login server, master server, relay): starts them and runs until stopped.
namespace Servers
{
    static class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
