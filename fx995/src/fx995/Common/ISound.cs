/*
 * Contract for playing a sound at an integer volume level.
 */
namespace fx995.Common
{
    public interface ISound
    {
        void Play(int volume);
    }
}
