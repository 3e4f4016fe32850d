/*
 * A plate's crepe, tracked only as a state: each call sets Baking, Baked, Complete or Burnt, and
 * moving it to the trash or a customer sets None.
 */
using UnityEngine;

public class Crepe : MonoBehaviour {

	public enum State
	{
		None,
		Baking,
		Baked,
		Complete,
		Burnt
	}
	public State state;

	public void Baking(int timer) {
		state = State.Baking;
	}

	public void Baked(long baked_time) {
		state = State.Baked;
	}

	public void Complete(Data.eFoodType food_type) {
		state = State.Complete;
	}

	public void Burnt() {
		state = State.Burnt;
	}

	public void MoveToTrash(Character chef) {
		state = State.None;
	}

	public void MoveToCustomer(Character chef, Character customer) {
		state = State.None;
	}
}
