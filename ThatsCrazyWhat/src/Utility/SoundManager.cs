/*
 * Plays sound effects by string key and lets several copies of one effect overlap. Building a
 * SoundManager loads its Sound fields into the static sounds dictionary, under keys spelled like
 * the fields. After that, any code can call the static PlayRequestedSound. That method walks a
 * chain of keys (base, base1, base2 and so on) until it finds an instance that is not playing,
 * lowers the volume the further down the chain it goes, and plays that instance. The static
 * isSoundEnabled flag, also reached through SoundIsEnabled, gates every play.
 */
using System;
using System.Collections.Generic;
using Otter;

namespace ThatsCrazyWhat.Utility
{
    public class SoundManager
    {
        /// <summary>
        /// Static, so all instances and all static callers share one table, which is empty until
        /// LoadSounds runs. The overflow search depends on keys that differ only by a trailing
        /// number, such as _blip, _blip1, _blip2 and _blip3.
        /// </summary>
        public static Dictionary<string, Sound> sounds = new Dictionary<string, Sound>();
        /// <summary>
        /// Instance wrapper around the static field, so setting it through any instance turns sound
        /// on or off for every later PlayRequestedSound call.
        /// </summary>
        public bool SoundIsEnabled
        {
            get { return isSoundEnabled; }
            set { isSoundEnabled = value; }
        }

        public static bool isSoundEnabled = true;
        /// <summary>
        /// Static scratch slot for the latest dictionary lookup; it is overwritten on every pass
        /// and becomes null after a lookup of an absent key.
        /// </summary>
        private static Sound locatedSound;
        /// <summary>
        /// Keeps the requested volume, because the volume parameter itself is reassigned inside the
        /// loop. A value of 1 selects the fixed fade table and any other value selects the
        /// small-step reduction.
        /// </summary>
        private static float _volume = 0;


        Sound _open = new Sound(Assets.SFX_OPEN, false);
        Sound _openTwo = new Sound(Assets.SFX_OPEN2, false);
        Sound _openThree = new Sound(Assets.SFX_OPEN3, false);
        Sound _close = new Sound(Assets.SFX_CLOSE, false);

        /// <summary>
        /// Three more instances of the _blip asset. While _blip is playing, a request falls through
        /// to _blip1, then _blip2, then _blip3, so up to four blips can overlap.
        /// </summary>
        Sound _blip = new Sound(Assets.SFX_BLIP, false);
        Sound _blip1 = new Sound(Assets.SFX_BLIP, false);
        Sound _blip2 = new Sound(Assets.SFX_BLIP, false);
        Sound _blip3 = new Sound(Assets.SFX_BLIP, false);

        Sound _tone = new Sound(Assets.SFX_TONE, false);

        Sound _agentDeath1 = new Sound(Assets.SFX_AGENTDEATH1, false);
        Sound _agentDeath2 = new Sound(Assets.SFX_AGENTDEATH2, false);
        Sound _agentDeath3 = new Sound(Assets.SFX_AGENTDEATH3, false);
        Sound _agentDeath4 = new Sound(Assets.SFX_AGENTDEATH4, false);
        Sound _agentDeath5 = new Sound(Assets.SFX_AGENTDEATH5, false);
        Sound _agentDeath6 = new Sound(Assets.SFX_AGENTDEATH6, false);
        Sound _agentDeath7 = new Sound(Assets.SFX_AGENTDEATH7, false);
        Sound _agentDeath8 = new Sound(Assets.SFX_AGENTDEATH8, false);
        Sound _agentDeathLong = new Sound(Assets.SFX_AGENTDEATHLONG, false);

        Sound _alienAAAHHH = new Sound(Assets.SFX_ALIENAAAHHH, false);
        Sound _alienAAhh = new Sound(Assets.SFX_ALIEN_AAAHHH, false);
        Sound _alienEat1 = new Sound(Assets.SFX_ALIENEAT1, false);
        Sound _alienEat4 = new Sound(Assets.SFX_ALIENEAT4, false);
        Sound _alienEat2 = new Sound(Assets.SFX_ALIENEAT2, false);
        Sound _alienEat3 = new Sound(Assets.SFX_ALIENEAT3, false);

        Sound _death1 = new Sound(Assets.SFX_DEATH1, false);
        Sound _death10 = new Sound(Assets.SFX_DEATH10, false);
        Sound _death2 = new Sound(Assets.SFX_DEATH2, false);
        Sound _death3 = new Sound(Assets.SFX_DEATH3, false);
        Sound _death4 = new Sound(Assets.SFX_DEATH4, false);
        Sound _death5 = new Sound(Assets.SFX_DEATH5, false);
        Sound _death6 = new Sound(Assets.SFX_DEATH6, false);
        Sound _death7 = new Sound(Assets.SFX_DEATH7, false);
        Sound _death8 = new Sound(Assets.SFX_DEATH8, false);
        Sound _death9 = new Sound(Assets.SFX_DEATH9, false);

        Sound _deathLoud = new Sound(Assets.SFX_DEATHLOUD, false);
        Sound _eh = new Sound(Assets.SFX_EH, false);
        Sound _gunshot = new Sound(Assets.SFX_GUNSHOT, false);
        Sound _helpMe = new Sound(Assets.SFX_HELPME, false);
        Sound _hurt = new Sound(Assets.SFX_HURT, false);
        Sound _pickupCrate = new Sound(Assets.SFX_PICKUPCRATE, false);
        Sound _rollingCart = new Sound(Assets.SFX_ROLLINGCART, false);
        Sound _runningThingy = new Sound(Assets.SFX_RUNNINGTHINGY, false);
        Sound _softPunch = new Sound(Assets.SFX_SOFTPUNCH, false);
        Sound _splooshRechargeMop = new Sound(Assets.SFX_SPLOOSHRECHARGEMOP, false);
        Sound _walking = new Sound(Assets.SFX_WALKING, false);
        Sound _walking2 = new Sound(Assets.SFX_WALKING2, false);
        Sound _waterHit = new Sound(Assets.SFX_WATERHIT, false);
        Sound _weirdShipSound = new Sound(Assets.SFX_WEIRDSHIPSOUND, false);
        Sound _microwaveBeep = new Sound(Assets.SFX_MICROWAVEBEEP, false);


        /// <summary>
        /// _splashShot plus twelve numbered instances of the same asset, so up to thirteen splash
        /// shots can sound at once.
        /// </summary>
        Sound _splashShot = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot1 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot2 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot3 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot4 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot5 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot6 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot7 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot8 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot9 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot10 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot11 = new Sound(Assets.SFX_SPLASHSHOT, false);
        Sound _splashShot12 = new Sound(Assets.SFX_SPLASHSHOT, false);




        /// <summary>
        /// Fills the shared table, so no key can be played until a SoundManager has been
        /// constructed.
        /// </summary>
        public SoundManager()
        {
            LoadSounds();
        }

        /// <summary>
        /// Pass c tries the base key when c is 1 and base plus (c - 1) after that, so numbered
        /// instance n is played on pass n + 1. Only a key without a trailing number works as the
        /// start: if _death1 is busy, the next key tried is _death11.
        /// </summary>
        public static void PlayRequestedSound(string sound, float volume = 1)
        {
            _volume = volume;
            try
            {
                for (int c = 1; c < 20; c++)
                {
                    // When the key is missing, TryGetValue leaves locatedSound null and reading
                    // IsPlaying throws. The empty catch then ends the call with nothing played.
                    // For example, with _blip and all three copies busy, pass 5 looks up _blip4,
                    // which was never loaded, so the request is dropped.
                    sounds.TryGetValue(sound, out locatedSound);
                    if (locatedSound.IsPlaying)
                    {
                        if (!(c == 1))
                        {
                            // Removes the previous suffix by its digit count. On pass 12,
                            // _splashShot11 has two digits and Remove drops both, giving
                            // _splashShot. On pass 2, _blip1 has one digit and TrimEnd drops it;
                            // TrimEnd removes every trailing copy of that character.
                            if ((c - 1).ToString().Length > 1)
                                sound = sound.Remove(sound.Length - 2);
                            else
                                sound = sound.TrimEnd(sound[sound.Length - 1]);
                        }
                        sound += c.ToString();
                        // The next pass repeats this lookup at its top, and that repeated result
                        // is the one actually used.
                        sounds.TryGetValue(sound, out locatedSound);
                    }
                    else
                    {
                        // When sound is off there is no break, so once an idle instance is found
                        // the loop re-checks it until pass 19 and the call returns silently.
                        if (isSoundEnabled)
                        {
                            // This is an exact float comparison: only exactly 1, which is also the
                            // parameter's default, uses the table.
                            if (_volume == 1)
                            {
                                // Volume drops by 0.1 per pass to 0.1 on pass 10, then is 0.09 on
                                // pass 11 and 0.08 from pass 12 on. For example, _blip2 found idle
                                // on pass 3 plays at 0.8.
                                if (c == 1)
                                    volume = 1;
                                else if (c == 2)
                                    volume = 0.9f;
                                else if (c == 3)
                                    volume = 0.8f;
                                else if (c == 4)
                                    volume = 0.7f;
                                else if (c == 5)
                                    volume = 0.6f;
                                else if (c == 6)
                                    volume = 0.5f;
                                else if (c == 7)
                                    volume = 0.4f;
                                else if (c == 8)
                                    volume = 0.3f;
                                else if (c == 9)
                                    volume = 0.2f;
                                else if (c == 10)
                                    volume = 0.1f;
                                else if (c == 11)
                                    volume = 0.09f;
                                else if (c >= 12)
                                    volume = 0.08f;
                            }
                            else
                            {
                                // The loop breaks right after playing, so at most one subtraction
                                // is applied. A request at 0.5 plays at 0.5 on pass 1, at 0.48 on
                                // passes 2 to 11, and at 0.4 from pass 12. A request at 0.01 or
                                // below is never reduced.
                                if (c == 1)
                                    volume = _volume;
                                else if (c >= 2 && c < 12 && volume > 0.01f)
                                    volume -= 0.02f;
                                else if (c >= 12 && volume > 0.01f)
                                    volume -= .1f;
                            } 
                            // Volume is set on the found instance before it plays, and the break
                            // ends the search at the first idle one.
                            locatedSound.Volume = volume;
                            locatedSound.Play();
                            break;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key already exists, and the table is
        /// static. So a second SoundManager, or a second call to this method, throws unless sounds
        /// has been cleared first. Callers must pass keys exactly as written here, leading
        /// underscore included.
        /// </summary>
        public void LoadSounds()
        {
            sounds.Add("_open", _open);
            sounds.Add("_openTwo", _openTwo);
            sounds.Add("_openThree", _openThree);
            sounds.Add("_close", _close);
            sounds.Add("_blip", _blip);
            sounds.Add("_blip1", _blip1);
            sounds.Add("_blip2", _blip2);
            sounds.Add("_blip3", _blip3);
            sounds.Add("_tone", _tone);
            sounds.Add("_agentDeath1", _agentDeath1);
            sounds.Add("_agentDeath2", _agentDeath2);
            sounds.Add("_agentDeath3", _agentDeath3);
            sounds.Add("_agentDeath4", _agentDeath4);
            sounds.Add("_agentDeath5", _agentDeath5);
            sounds.Add("_agentDeath6", _agentDeath6);
            sounds.Add("_agentDeath7", _agentDeath7);
            sounds.Add("_agentDeath8", _agentDeath8);
            sounds.Add("_agentDeathLong", _agentDeathLong);
            sounds.Add("_alienAAAHHH", _alienAAAHHH);
            sounds.Add("_alienAAhh", _alienAAhh);
            sounds.Add("_alienEat1", _alienEat1);
            sounds.Add("_alienEat4", _alienEat4);
            sounds.Add("_alienEat2", _alienEat2);
            sounds.Add("_alienEat3", _alienEat3);
            sounds.Add("_death1", _death1);
            sounds.Add("_death10", _death10);
            sounds.Add("_death2", _death2);
            sounds.Add("_death3", _death3);
            sounds.Add("_death4", _death4);
            sounds.Add("_death5", _death5);
            sounds.Add("_death6", _death6);
            sounds.Add("_death7", _death7);
            sounds.Add("_death8", _death8);
            sounds.Add("_death9", _death9);
            sounds.Add("_deathLoud", _deathLoud);
            sounds.Add("_eh", _eh);
            sounds.Add("_gunshot", _gunshot);
            sounds.Add("_helpMe", _helpMe);
            sounds.Add("_hurt", _hurt);
            sounds.Add("_pickupCrate", _pickupCrate);
            sounds.Add("_rollingCart", _rollingCart);
            sounds.Add("_runningThingy", _runningThingy);
            sounds.Add("_softPunch", _softPunch);
            sounds.Add("_splooshRechargeMop", _splooshRechargeMop);
            sounds.Add("_walking", _walking);
            sounds.Add("_walking2", _walking2);
            sounds.Add("_waterHit", _waterHit);
            sounds.Add("_weirdShipSound", _weirdShipSound);
            sounds.Add("_microwaveBeep", _microwaveBeep);
            sounds.Add("_splashShot", _splashShot);
            sounds.Add("_splashShot1", _splashShot1);
            sounds.Add("_splashShot2", _splashShot2);
            sounds.Add("_splashShot3", _splashShot3);
            sounds.Add("_splashShot4", _splashShot4);
            sounds.Add("_splashShot5", _splashShot5);
            sounds.Add("_splashShot6", _splashShot6);
            sounds.Add("_splashShot7", _splashShot7);
            sounds.Add("_splashShot8", _splashShot8);
            sounds.Add("_splashShot9", _splashShot9);
            sounds.Add("_splashShot10", _splashShot10);
            sounds.Add("_splashShot11", _splashShot11);
            sounds.Add("_splashShot12", _splashShot12);
        }
    }
}
