using UnityEngine;
using System.Collections.Generic;
using CinemaDirector;

namespace CinemaDirector
{
	/// <summary>
	/// Cutscene item genre.
	/// Used to filter CutsceneItems that are being created from 
	/// ability menus in the editor.
	/// </summary>
	public enum CutsceneItemGenre
	{
		/// <summary>
		/// Designates the CutsceneItem as being an Actor Event.
		/// </summary>
		ActorItem,
		
		/// <summary>
		/// Designates the CutsceneItem as being an Audio Event.
		/// </summary>
		AudioClipItem,
		
		/// <summary>
		/// Designates the CutsceneItem as being a Camera Shot.
		/// </summary>
		CameraShot,
		
		/// <summary>
		/// Designates the CutsceneItem as a CurveClip Event.
		/// </summary>
		CurveClipItem,
		
		/// <summary>
		/// Designates the CutsceneItem as a Global Event
		/// </summary>
		GlobalItem,
		
		/// <summary>
		/// Designates the CutsceneItem as a Mecanim Event
		/// </summary>
		MecanimItem,
		
		/// <summary>
		/// Designates the CutsceneItem as a MultiActorCurveClip Event
		/// </summary>
		MultiActorCurveClipItem,
		
		/// <summary>
		/// Designates the CutsceneItem as a Transform Event
		/// </summary>
		TransformItem,
		
		/// <summary>
		/// Designates the CutsceneItem as a ComponentItem
		/// </summary>
		ComponentItem,
	};
	
	/// <summary>
	/// A CutsceneItem that is associated with an Actor.
	/// </summary>
	public interface IActorTrack
	{
		/// <summary>
		/// Gets the actor associated with the CutsceneItem.
		/// </summary>
		/// <value>The actor associated with the CutsceneItem.</value>
		Transform Actor{get;}
	}
	
	/// <summary>
	/// A CutsceneItem that is associated with multiple Actors
	/// </summary>
	public interface IMultiActorTrack
	{
		/// <summary>
		/// Gets the actors that are associates with the CutsceneItem.
		/// </summary>
		/// <value>The actors associated with the CutsceneItem.</value>
		List<Transform> Actors{get;}
	}

	/// <summary>
	/// Represents how a Timeline Track is being used.
	/// </summary>
	public enum TimelineTrackGenre
	{
		/// <summary>
		/// Track is used for a CutsceneItem with no specific target (other than the cutscene).
		/// </summary>
		GlobalTrack,

		/// <summary>
		/// Track is used for a CutsceneItem that implements IActorTrack.
		/// </summary>
		ActorTrack,

		/// <summary>
		/// Track is used for a CutsceneItem that implements IMultiActorTrack.
		/// </summary>
		MultiActorTrack,

		/// <summary>
		/// Track is used for a CutsceneItem that implements ICharacterTrack.
		/// </summary>
		CharacterTrack,

		/// <summary>
		/// Track is used for a CutsceneItem implementing ICharacterTrack (where applicable)
		/// or ShotTrack.
		/// </summary>
		ShotTrack
	}
}
