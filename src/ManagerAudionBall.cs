using UnityEngine;

/// <summary>
/// One source a sound; each play method plays its own.
/// </summary>
public class ManagerAudionBall : MonoBehaviour {

    /// <summary>
    /// A source per sound, so one Play call restarts only its own sound and sounds can overlap.
    /// </summary>
    public AudioSource audioGlassDestroy;
    public AudioSource audioGlassCollection;
    public AudioSource audioBallCollectionBrick;
    public AudioSource audioBallDied;
    public AudioSource audioBallCollectionBorder;
    public AudioSource audioBallCollectionPlayer;
    public AudioSource audioPlayerCollectionItem;

    public void playGlassDestroy() {
        audioGlassDestroy.Play();
    }

    public void playGlassCollection() {
        audioGlassCollection.Play();
    }

    public void playBallCollectionBrick() {
        audioBallCollectionBrick.Play();
    }

    public void playBallDied() {
        audioBallDied.Play();
    }

    public void playBallCollectionBorder() {
        audioBallCollectionBorder.Play();
    }

    public void playBallCollectionPlayer() {
        audioBallCollectionPlayer.Play();
    }

    public void playPlayerCollectionItem() {
        audioPlayerCollectionItem.Play();
    }

}
