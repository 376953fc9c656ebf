/*
 * Runs the whole start through Program.Main with scripted console input, and checks the sound
 * manager on unknown and overlapping effects.
 */
using Otter;
using ThatsCrazyWhat.Utility;
using Xunit;

namespace ThatsCrazyWhat.Tests
{
    public class StartTests
    {
        [Fact]
        public void ReturnOnTheTitleOpensRightHallway()
        {
            // The input alternates frame counts and keys; 71 frames is the 60 and the 10 plus one
            // frame for Return.
            Assert.Equal(new[] { "scene TitleScreen", "scene RightHallway", "closed after 71 frames" }, TestGame.Run("60\nReturn\n10\n"));
        }

        [Fact]
        public void ABusyEffectPlaysItsNextCopyQuieterAndAnUnknownOneNothing()
        {
            TestGame.Start();
            SoundManager.PlayRequestedSound("_noSuchSound");
            // An unknown name plays nothing.
            Assert.DoesNotContain(SoundManager.sounds.Values, sound => sound.IsPlaying);

            SoundManager.PlayRequestedSound("_blip");
            // A second request while "_blip" is busy plays the copy "_blip1" at 0.9 volume, and
            // "_blip2" stays silent.
            SoundManager.PlayRequestedSound("_blip");

            Assert.True(SoundManager.sounds["_blip"].IsPlaying);
            Assert.Equal(1f, SoundManager.sounds["_blip"].Volume);
            Assert.True(SoundManager.sounds["_blip1"].IsPlaying);
            Assert.Equal(0.9f, SoundManager.sounds["_blip1"].Volume);
            Assert.False(SoundManager.sounds["_blip2"].IsPlaying);
        }
    }
}
