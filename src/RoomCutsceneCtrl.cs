/*
 * Plays a room cutscene with the camera group switched off, and turns the cameras back on before
 * the optional callback runs.
 */
using System;
using System.Linq;
using UnityEngine;
using CinemaDirector;



    public class RoomCutsceneCtrl : CutsceneController
    {
        public void PlayRoomCutscene(EnumRoomCutscene effect, Action callback)
        {
            TSRootBehaviour<CameraGroupController>.Instance.EnableCameras(false);

            // The enum value is cast to int for PlayCutscene, so the enum order must line up with
            // the cutscenes list.
            PlayCutscene((int)effect, () =>
            {
                TSRootBehaviour<CameraGroupController>.Instance.EnableCameras(true);
                if (callback != null) { callback(); }
            });
        }

        [ContextMenu("Collect Cutscenes")]
        private void CollectCutsceneListInChildren()
        {
            // Rebuilds the cutscenes list from every child Cutscene component.
            cutscenes = GetComponentsInChildren<Cutscene>().ToList();
            Debug.Log("Collect cutscene end");
        }
    }
