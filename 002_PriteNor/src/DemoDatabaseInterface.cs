namespace PriteNor
{
    /// <summary>
    /// The demo-mode link to the activation server for an application. ShotPut Pro only constructs it.
    /// </summary>
    public class DemoDatabaseInterface
    {
        private ImagineApplication application;

        public DemoDatabaseInterface(ImagineApplication app)
        {
            this.application = app;
        }
    }
}
