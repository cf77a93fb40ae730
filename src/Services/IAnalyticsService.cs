/*
 * Records usage events; the console implementation prints each one as a line beginning
 * "analytics:".
 */
namespace SecureShare.Mobile.Services
{
    public interface IAnalyticsService
    {
        void Track(string eventName, string value);
    }

    public class ConsoleAnalyticsService : IAnalyticsService
    {
        public void Track(string eventName, string value) =>
            Console.WriteLine($"analytics: {eventName} {value}");
    }
}
