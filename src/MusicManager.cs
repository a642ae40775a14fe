/*
 * Builds a name-to-clip table from a text asset at startup and plays clips by name on the attached
 * AudioSource, reached through the static Instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    private static MusicManager instance;
    public static MusicManager Instance
    {
        get { return instance; }
    }


    private AudioSource playerAudio;
    private Dictionary<string, AudioClip> audioDic = new Dictionary<string, AudioClip>();
    public TextAsset musicInfo;
    private void Awake()
    {
        instance = GetComponent<MusicManager>();
    }

    void Start()
    {
        playerAudio = GetComponent<AudioSource>();
        GetMusicInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void GetMusicInfo()
    {
        // Each line is read as name:path, and lines without a colon are skipped. Both parts are
        // trimmed, so trailing spaces or \r do not end up in keys or paths.
        string[] infoList = musicInfo.text.Split('\n');
        foreach (var item in infoList)
        {
            string[] str=item.Split(':');
            if (str.Length < 2)
            {
                continue;
            }
            AudioClip audioClip = Resources.Load<AudioClip>(str[1].Trim());
            // Dictionary.Add throws on a repeated key, so each name must appear only once in the
            // asset.
            audioDic.Add(str[0].Trim(), audioClip);
        }
    }

    public void Play(string musicName)
    {
        AudioClip audioClip;
        // Unknown names are ignored; a known name replaces whatever clip is playing.
        if (audioDic.TryGetValue(musicName, out audioClip))
        {
            playerAudio.clip = audioClip;
            playerAudio.Play();
        }
    }
}
