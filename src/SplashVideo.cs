/*
 * Plays the video at videoUrl full screen, which any input can cancel, then loads the scene named
 * mainScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour
{
    public string videoUrl;
    public string mainScene;

    void Start()
    {
        Handheld.PlayFullScreenMovie(videoUrl, Color.white, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        SceneManager.LoadScene(mainScene);
    }
}
