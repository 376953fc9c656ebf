/*
 * Moves the scene camera in two ways. adjustToPlayer jumps it to centre the player, clamped to the
 * map. followPlayer steps it by the player speed on each call while the player is within a margin
 * of a screen edge. Both act on the scene this entity has been added to.
 */
using System;
using Otter;

namespace ThatsCrazyWhat.Utility
{
    class Camera : Entity
    {
        private float _cameraOffset;
        private float _cameraSpeed;

        float newCameraX = 0;
        float newCameraY = 0;

        public Camera(float cameraOffset, float cameraSpeed) : base(0, 0)
        {
            _cameraOffset = cameraOffset;
            _cameraSpeed = cameraSpeed;
        }

        /// <summary>
        /// With the 720-wide game and a 1440-wide map, a player at x 100 gives -260, which clamps
        /// to 0. The assignments below replace what CenterCamera set. On a map narrower than the
        /// game, the upper clamp goes negative and Math.Abs flips it, so a 600-wide map gives 120.
        /// </summary>
        public void adjustToPlayer(int mapWidth, int mapHeight, float playerX, float playerY)
        {
            Scene.CenterCamera(playerX, playerY);

            newCameraX = playerX - Global.GAME.Width / 2;
            newCameraY = playerY - Global.GAME.Height / 2;

            if (newCameraX < 0) newCameraX = 0;
            if (newCameraY < 0) newCameraY = 0;

            if (newCameraX > mapWidth - Global.GAME.Width) newCameraX = mapWidth - Global.GAME.Width;
            if (newCameraY > mapHeight - Global.GAME.Height) newCameraY = mapHeight - Global.GAME.Height;

            Scene.CameraX = Math.Abs(newCameraX);
            Scene.CameraY = Math.Abs(newCameraY);
        }

        public void followPlayer(int mapWidth, int mapHeight, float playerX, float playerY, float playerSpeed) 
        {
            if (!(_cameraSpeed == playerSpeed))
            {
                _cameraSpeed = playerSpeed;
            }

            // Margins are in screen pixels. With offset 0, speed 1 and CameraX 0, scrolling right
            // starts once x passes 521, and scrolling left starts when x is under 319 while
            // CameraX is above 0.
            if (playerX - Scene.CameraX < (320 + _cameraOffset) - _cameraSpeed)
            {
                if (Scene.CameraX > 0)
                {
                    Scene.CameraX -= _cameraSpeed;
                }
            }

            else if (Scene.CameraX + Global.GAME.Width - playerX < 200 + _cameraOffset - _cameraSpeed)
            {
                if (Scene.CameraX + Global.GAME.Width < mapWidth)
                {
                    Scene.CameraX += _cameraSpeed;
                }
            }


            // Vertically, the camera scrolls up when the player's screen y is under 190 plus
            // offset minus speed.
            if (playerY - 180 - Scene.CameraY < 10 + _cameraOffset - _cameraSpeed)
            {
                if (Scene.CameraY > 0)
                {
                    Scene.CameraY -= _cameraSpeed;
                }
            }
            else if (Scene.CameraY + Global.GAME.Height - playerY < 90 + _cameraOffset - _cameraSpeed)
            {
                if (Scene.CameraY + Global.GAME.Height < mapHeight)
                {
                    Scene.CameraY += _cameraSpeed;
                }
            }
        }
    }
}
