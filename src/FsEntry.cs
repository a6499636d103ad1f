using System.IO.Compression;
using System.Security.AccessControl;

namespace UpdateServer
{
}
