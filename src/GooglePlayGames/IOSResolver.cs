using System.Xml.Serialization;
using UnityEditor;
using UnityEngine;
using UnityEditor.Callbacks;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
}
