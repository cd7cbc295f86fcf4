// Stand-in for XNA's GamerServicesComponent (the Xbox LIVE sign-in service is not rebuilt): a
// plain component that marks the service as started and signs nobody in.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
            GamerServicesDispatcher.IsInitialized = true;
        }
    }
}
