// GamePlay_Symbol_2 and GamePlay_UIManager_2 import these namespaces and use nothing from them.
namespace TileData.Util
{
}
