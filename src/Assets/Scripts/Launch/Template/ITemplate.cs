/*
 * Empty generic base class that table row types derive from, with T matching the row's key type.
 */
namespace Assets.Scripts.Launch.Template
{
    class ITemplate<T>
    {
    }
}
