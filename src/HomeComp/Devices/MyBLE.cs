namespace HomeComp.Devices
{
}
