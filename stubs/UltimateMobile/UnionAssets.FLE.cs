// Stand-in for the mobile-services plug-in's namespace UnionAssets.FLE, declared so `using UnionAssets.FLE;` compiles.
namespace UnionAssets.FLE {
}
