namespace Brireno
{
}
