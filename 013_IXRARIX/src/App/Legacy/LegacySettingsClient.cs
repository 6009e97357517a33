/*
 * Declares an API controller class with no members of its own.
 */
namespace App.Legacy
{
    public class LegacySettingsClient : ApiControllerBase
    {
    }
}
