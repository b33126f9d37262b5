/*
 * Horizontal carousel of UI items in m_list that moves them by twice the drag delta and recycles
 * them. An item pushed past -800 on the left is moved 500 units beyond the last item, and past 800
 * on the right 500 units before the first. This keeps the list order matching the order on screen.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.ComponentModel.Design.Serialization;

public class QList : MonoBehaviour, IDragHandler {

	private GameObject element = null;
	private int fstIdx = 0;
	public int maxLen=10;
	/// <summary>
	/// 层级管理List[0]最深层
	/// </summary>
	public RectTransform[] managed_list = null;
	public Transform[] ignore_list = null;
	public string elementName;

	public List<RectTransform> m_list = new List<RectTransform>();

	public void OnDrag(PointerEventData eventData)
	{
		for (int i = 0; i < m_list.Count; i++) {

			m_list [i].AddLocalPosX (2 * eventData.delta.x);
		}

		// Runs once per item, so one fast drag event can wrap several items; each recycled item
		// also has its y reset to 55.
		for (int i = 0; i < m_list.Count; i++) {
			

			if (eventData.delta.x < 0) {

				if (m_list [0].anchoredPosition.x < -800) {

					RectTransform t = m_list[0];

					m_list.RemoveAt (0);

					t.anchoredPosition = new Vector2(m_list [m_list.Count - 1].anchoredPosition.x+500,55);

					m_list.Add (t);
				}


			}
			if (eventData.delta.x > 0) {

				if (m_list[m_list.Count-1].anchoredPosition.x > 800) {

					RectTransform t = m_list[m_list.Count-1];

					m_list.RemoveAt (m_list.Count-1);

					t.anchoredPosition = new Vector2(m_list [0].anchoredPosition.x-500,55);

					m_list.Insert (0,t);
				}


			}
		}

		Debug.Log ("idx "+fstIdx);
	}

	void Start () {
		
	}


}
