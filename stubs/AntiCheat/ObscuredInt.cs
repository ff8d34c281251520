// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat): an int kept masked with a random key.
namespace CodeStage.AntiCheat.Utils
{
    public static class RandomKey
    {
        static System.Random _random = new System.Random();

        public static int Next() { return _random.Next(); }
    }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        int _key;
        int _masked;

        public static implicit operator ObscuredInt(int value)
        {
            var key = Utils.RandomKey.Next();
            return new ObscuredInt { _key = key, _masked = value ^ key };
        }

        public static implicit operator int(ObscuredInt value) { return value._masked ^ value._key; }
    }
}
