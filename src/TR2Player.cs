using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using ZALVIRA;




/// <summary>
/// Multiplayer message.
/// </summary>
[System.Serializable]
public class TR2Message
{

	/// <summary>
	/// Message type.
	/// </summary>
	public enum MessageType {go=0,itemsetup=1,ninjaposition=2,end=3,boom=4,pingpong=10,track=50,avataruri=60,mood=61,timer=62};

	/// <summary>
	/// Gets or sets the type.
	/// </summary>
	/// <value>The type.</value>
	public MessageType type;

	/// <summary>
	/// The tick.
	/// </summary>
	public long tick;

	/// <summary>
	/// The x.
	/// </summary>
	public float x;
	/// <summary>
	/// The y.
	/// </summary>
	public float y;
	/// <summary>
	/// The z.
	/// </summary>
	public float z;
	/// <summary>
	/// The direction.
	/// </summary>
	public int direction;
	/// <summary>
	/// The text.
	/// </summary>
	public string text;
	/// <summary>
	/// The item.
	/// </summary>
	public ItemDescriber item;


	/// <summary>
	/// Initializes a new instance of the <see cref="TR2Message"/> class.
	/// </summary>
	/// <param name="theType">The type.</param>
	public TR2Message(MessageType theType)
	{
		type=theType;
	}

	/// <summary>
	/// The count.
	/// </summary>
	public static long count=1;

	/// <summary>
	/// Gets the serializable.
	/// </summary>
	/// <returns>The serializable.</returns>
	public byte[] GetSerializable()
	{
		// Every serialisation increments a shared static counter, so ticks rise across all
		// messages in this process, starting at 2.
		count+=1;
		tick=count;
		
		return Tools.SerializeObject(this);
		
	}

	/// <summary>
	/// Gets the message from bytes.
	/// </summary>
	/// <returns>The message from bytes.</returns>
	/// <param name="bytes">Bytes.</param>
	public static TR2Message GetMessageFromBytes(byte[] bytes)
	{

		// Returns whatever Tools.DeSerializeBytes yields for these bytes.
		return Tools.DeSerializeBytes<TR2Message>(bytes);
	}

}



/// <summary>
/// Player.
/// </summary>
public class TR2Player:MonoBehaviour
{

	/// <summary>
	/// The linked ninja.
	/// </summary>
	[HideInInspector]
	public Ninja linkedNinja;

	/// <summary>
	/// The avatars.
	/// </summary>
	[HideInInspector]
	public List<MultiPlayerAvatar> avatars;

	/// <summary>
	/// The name.
	/// </summary>
	[HideInInspector]
	public string name;
	/// <summary>
	/// The participant identifier.
	/// </summary>
	[HideInInspector]
	public string participantId;
	/// <summary>
	/// The face.
	/// </summary>
	[HideInInspector]
	public Sprite face;

	private void Awake()
	{
		avatars=new List<MultiPlayerAvatar>();
	}

	public void AddAvatar(MultiPlayerAvatar av)
	{
		avatars.Add(av);
	}

	public void SetMood(Sprite mood)
	{
		foreach (MultiPlayerAvatar av in avatars) {
			av.SetAvatarMood(mood);
		}
	}

	void FillAvatar()
	{

		// An empty id is treated as the local player.
		if(participantId==string.Empty)
		{
			participantId="self";
		}

		SetPlayerID(participantId);
	
	}

    /// <summary>
    /// Sets the player I.
    /// </summary>
    /// <param name="id">Identifier.</param>
	public void SetPlayerID(string id)
	{


		participantId=id;


		// "self" takes name and avatar from the signed-in Play Games user; other ids are looked up
		// in the real-time room.
		if(id=="self")
		{
			name=PlayGamesPlatform.Instance.localUser.userName;
			if(PlayGamesPlatform.Instance.GetUserImageUrl()!=null)
			{
				StartCoroutine("LoadAvatarURL",  PlayGamesPlatform.Instance.GetUserImageUrl() );
			}
		}
		else if(id!=string.Empty)
		{
			Participant player;

			player=PlayGamesPlatform.Instance.RealTime.GetParticipant(id);
			if(player!=null)
			{
				name=player.DisplayName;
				if(player.Player!=null)
				{
					StartCoroutine("LoadAvatarURL",  player.Player.AvatarURL );                 
				} 
			}

		}
		else
		{
			// Only an empty id reaches this branch, as set through SetPlayerID directly.
			name="UNKNOWN";
		}



		// Name is shown now; the face updates later when its download finishes.
		Refresh();
	}
	
	/// <summary>
	/// Sets the avatar.
	/// </summary>
	/// <param name="url">URL.</param>
	public void SetAvatar(string url)
	{
		StartCoroutine("LoadAvatarURL",  url );
	}
	
	/// <summary>
	/// Loads the avatarURL.
	/// </summary>
	/// <returns>The avatarURL.</returns>
	/// <param name="url">URL.</param>
	IEnumerator LoadAvatarURL(string url) 
	{
		WWW www = new WWW(url);
		yield return www;
		// A failed download keeps the current face; a null texture is dropped in TextureToAvatar.
		if(string.IsNullOrEmpty(www.error))
		{
			StartCoroutine("TextureToAvatar",www.texture);
		}
	} 
	
	IEnumerator TextureToAvatar(Texture2D texture)
	{
		// Waits until the end of the frame before building the sprite.
		yield return new WaitForEndOfFrame();
		if(texture!=null)
		{
			// Sprite spans the whole texture with a centred pivot.
			face=Sprite.Create(texture,new Rect(0, 0, texture.width, texture.height),new Vector2(0.5f, 0.5f));
			Refresh();
		}
	}


	public void Refresh()
	{
		foreach (MultiPlayerAvatar av in avatars) {
			// Destroyed avatars are skipped rather than removed from the list.
			if(av!=null)
			{
                
				av.name.text=name;
				if(face!=null)
				{
					av.image.sprite=face;
				
				}
				av.RefreshScore();
			}
		}
	}

}
