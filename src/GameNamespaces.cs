// 各文件 using 的游戏命名空间，里面没有要用的类型。

namespace RangerGame
{
}

namespace BelvoTix
{
}

namespace GlobalDefine
{
}
