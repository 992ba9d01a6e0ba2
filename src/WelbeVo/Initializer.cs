/*
 * Base for startup components; subclasses put their setup in Initialize.
 */
namespace WelbeVo
{
    using UnityEngine;

    public abstract class Initializer : MonoBehaviour, IPriledexUnitInitializer
    {
        public abstract void Initialize();
    }
}
