namespace JALRERIX.CF
{
}
