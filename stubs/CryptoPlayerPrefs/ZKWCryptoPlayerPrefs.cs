// Stand-in for the CryptoPlayerPrefs plug-in's namespace, declared so `using ZKWCryptoPlayerPrefs;` compiles.
namespace ZKWCryptoPlayerPrefs {
}
