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
	public int timer;
	public long baked_time;
	public Data.eFoodType food_type;

	public void Baking(int timer) {
		state = State.Baking;
		this.timer = timer;
	}

	public void Baked(long baked_time) {
		state = State.Baked;
		this.baked_time = baked_time;
	}

	public void Complete(Data.eFoodType food_type) {
		state = State.Complete;
		this.food_type = food_type;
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
