/*
 * Checks the orthographic camera size for three screen sizes, then restores 1920 by 1080 because
 * Screen is static and shared with later tests.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
    [Theory]
    [InlineData(1920, 1080, 3.45f)]
    [InlineData(1280, 800, 3.65f)]
    [InlineData(1024, 768, 3.34f)]
    public void The_camera_fits_the_screens_aspect(int width, int height, float size)
    {
        Screen.width = width;
        Screen.height = height;
        using var game = new Game();
        Assert.Equal(size, Camera.main.orthographicSize);
        Screen.width = 1920;
        Screen.height = 1080;
    }
}
