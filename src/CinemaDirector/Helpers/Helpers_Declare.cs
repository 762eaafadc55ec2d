using UnityEngine;
using System;
using CinemaDirector;

namespace CinemaDirector.Helpers
{
	/// <summary>
	/// An interface for a CutsceneItem that implements Baking functionality.
	/// Bakeable CutsceneItems can be Baked (all possible calculations) in the
	/// editor in order to increase performance.
	/// </summary>
	interface IBakeable
	{
		/// <summary>
		/// Method used to Bake a CutsceneItem.
		/// The definition of what Baking means is left up to the class that implements IBakeable.
		/// </summary>
		void Bake();
	}
	
	/// <summary>
	/// IRevertable is used to designate a CutsceneItem that is capable of reverting a property it
	/// changed back to the state is was at the beggining of a Cutscene. This allows a CutsceneItem
	/// to restore the object it affects when the Cutscene ends.
	/// </summary>
	interface IRevertable
	{
		/// <summary>
		/// Specifies what the item does when the cutscene is reverted while in the Scene View.
		/// </summary>
		/// <value>The Editor Revert Mode.</value>
		RevertMode EditorRevertMode { get; set; }
		
		/// <summary>
		/// Specifies what the item does when the cutscene is Reverted while in game.
		/// </summary>
		/// <value>The runtrime revert mode.</value>
		RevertMode RuntimeRevertMode { get; set; }

		/// <summary>
		/// Cache CutsceneItem state. Used to allow CutsceneItems to revert the state of the
		/// object they affect at the end of the cutscene.
		/// </summary>
		RevertInfo[] CacheState();
	}
}

namespace CinemaDirector
{
	/// <summary>
	/// Used to designate CutsceneItem as being optimizable. Optimizable Cutscenes Items
	/// typically use the Baking functionality in CutsceneItems and as Such work with the
	/// IBakeable Interface.
	/// </summary>
	interface IOptimizable
	{
		/// <summary>
		/// Stores whether or not the CutsceneItem can be optimized.
		/// </summary>
		/// <value><c>true</c> if the CutsceneIotem can be optimized; otherwise, <c>false</c>.</value>
		bool CanOptimize { get; set; }
		
		/// <summary>
		/// Calls the necessary events in order to optimize the CutsceneItem.
		/// </summary>
		void Optimize();
	}
	
	/// <summary>
	/// Used to define when a CutsceneItem can be previewed.
	/// </summary>
	public enum PlaybackMode
	{
		/// <summary>
		/// Cutscene Item cannot be previewed.
		/// </summary>
		Disabled = 0,
		
		/// <summary>
		/// Cutscene Item can be previewed during play.
		/// </summary>
		Runtime = 1,
		
		/// <summary>
		/// Cutscene Item can be previewed in the editor.
		/// </summary>
		EditMode = 2,
		
		/// <summary>
		/// Cutscene Item can be previewed in the editor or during play.
		/// </summary>
		RuntimeAndEdit = 3
	}
	
	/// <summary>
	/// Used to define a generic PropertyType for the Mecanim Item.
	/// Done to make the PropertyInfo class more serializble.
	/// </summary>
	public enum PropertyTypeInfo
	{
		/// <summary>
		/// PropertyInfo is a Color
		/// </summary>
		Color,
		
		/// <summary>
		/// PropertyInfo is a Double
		/// </summary>
		Double,
		
		/// <summary>
		/// PropertyInfo is a Float
		/// </summary>
		Float,
		
		/// <summary>
		/// PropertyInfo is an Int
		/// </summary>
		Int,
		
		/// <summary>
		/// PropertyInfo is a Long
		/// </summary>
		Long,
		
		/// <summary>
		/// PropertyInfo does not map to a supported type.
		/// </summary>
		None,
		
		/// <summary>
		/// PropertyInfo is a Quaternion
		/// </summary>
		Quaternion,
		
		/// <summary>
		/// PropertyInfo is a Vector2
		/// </summary>
		Vector2,
		
		/// <summary>
		/// PropertyInfo is a Vector3
		/// </summary>
		Vector3,
		
		/// <summary>
		/// PropertyInfo is a Vector4
		/// </summary>
		Vector4
	}
	
	/// <summary>
	/// Used to define how a CutsceneItem that adjusts a property
	/// behaves at the end of a cutscene.
	/// </summary>
	public enum RevertMode
	{
		/// <summary>
		/// Using this mode will cause the Cutscene to preview the state of the object
		/// being controlled by the CutsceneItem as it would appear if the Cutscene
		/// were never run.
		/// </summary>
		Revert,
		
		/// <summary>
		/// Using this mode will cause the Cutscene to preview the final state
		/// of the object being controlled by the CutsceneItem after the Cutscene
		/// has run its course.
		/// </summary>
		Finalize
	}
	
	/// <summary>
	/// Define the behavior of a Cutscene when Start is called.
	/// Used for To make existing Cutscenes within some predefined
	/// behaviors. 
	/// </summary>
	public enum StartMethod
	{
		/// <summary>
		/// Cutscene will play once Start() is Called, provided the proper
		/// CheckConditions() are met.
		/// </summary>
		OnStart,
		
		/// <summary>
		/// Cutscene will play once OnTriggerEnter() is called if Scene meets the Check Conditions()
		/// </summary>
		OnTrigger,
		
		/// <summary>
		/// CheckConditions() are not checked in Start that Cutscene for operates as it usually does.
		/// </summary>
		None
	}
	
	/// <summary>
	/// Represents and event generated when a Shot begins within a Cutscene.
	/// </summary>
	public delegate void ShotBeginsEventHandler( object sender, ShotEventArgs e );
	
	/// <summary>
	/// Represents an event generated when a Shot ends within a Cutscene.
	/// </summary>
	public delegate void ShotEndsEventHandler( object sender, ShotEventArgs e );
	
	/// <summary>
	/// Represents an event generated when a Cutscene event occurs.
	/// </summary>
	public delegate void CutsceneHandler( System.Object sender, CutsceneEventArgs e );
}
