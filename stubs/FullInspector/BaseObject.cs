// Stand-in for FullInspector's serialization bases: the editor's serializer is not here, so they
// only give AppSettings its base types.
namespace FullInspector
{
	public class BaseObject { }

	public class FullSerializerSerializer { }

	public class BaseScriptableObject<TSerializer> : UnityEngine.ScriptableObject { }
}
