//L'amfitrio: fa la part de Unity
using UnityEngine;

Engine.sceneLoader = Scenes.Load;
Application.LoadLevel("main");
Engine.Run(2);
