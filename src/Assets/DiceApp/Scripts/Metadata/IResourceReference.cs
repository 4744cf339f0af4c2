/*
 * Anything that points to a loadable resource by its path.
 */
namespace Assets.DiceApp.Scripts.Metadata
{
    public interface IResourceReference
    {
        string ResourcePath { get; set; }
    }
}
