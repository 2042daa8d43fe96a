/*
 * Carries an integer id as event arguments, set on construction and readable or replaceable
 * afterward.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZendaRa;
namespace ZendaRa
{
    public class MapChapterEventHelper : EventArgs
    {
        public MapChapterEventHelper(int id)
        {
            this.Id = id;
        }

        public virtual int Id { get; set; }
    }

}
