using System.CodeDom;

namespace HomeComp.Devices
{
}
