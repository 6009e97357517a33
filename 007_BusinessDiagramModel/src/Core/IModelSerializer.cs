/*
 * Writes an object of any type to a stream and reads one back as the requested type.
 */
using System.IO;
using System.Reflection;

namespace BusinessDiagramModel.Core
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public interface IModelSerializer
    {
        void Serialize<T>(T @object, Stream stream);

        T Deserialize<T>(Stream stream);
    }
}
