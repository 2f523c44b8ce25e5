/*
 * Moves a particle emitter once around a rectangle after each smoke_effect call while shrinking
 * particle lifetime. Start keys two AnimationCurves at times 0 to 40. Update evaluates them at 32
 * times the real seconds since smoke_effect and lerps maxEnergy down.
 */
using UnityEngine;

public class Smoke : MonoBehaviour {
		
		AnimationCurve x_curve;
		AnimationCurve y_curve;

		float smoke_time;

		// Use this for initialization
		void Start () {
				try{
						x_curve = new AnimationCurve();
						y_curve = new AnimationCurve();

						/*************x-axis**********/

						float start_x = 3.2f, start_y = 3;				

						for(int i=0;i<11;++i){
								// x runs -3.2 to 3.2 in steps of 0.64 over 0..10, holds, returns
								// over 20..30, holds. y holds 3, falls to -3, holds, rises. The
								// point traces top, right, bottom, then left edge; shared corner
								// keys carry equal values.
								x_curve.AddKey(i, -start_x+(start_x/5)*i);}

						for(int i=10;i<21;++i){
								x_curve.AddKey(i, start_x);}

						for(int i=20;i<31;++i){
								x_curve.AddKey(i, start_x-(start_x/5)*(i-20));}

						for(int i=30;i<41;++i){
								x_curve.AddKey(i, -start_x);}

						/*************y-axis**********/

						for(int i=0;i<11;++i){
								y_curve.AddKey(i, start_y);}

						for(int i=10;i<21;++i){
								y_curve.AddKey(i, start_y-(start_y/5)*(i-10));}

						for(int i=20;i<31;++i){
								y_curve.AddKey(i, -start_y);}

						for(int i=30;i<41;++i){
								y_curve.AddKey(i, -start_y+(start_y/5)*(i-30));}
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}
				 

		
		}
		
		// Update is called once per frame
		void Update () {
				try{
				float period = Time.realtimeSinceStartup - smoke_time;

						// One lap is 40 / 32 = 1.25 s of real time, unaffected by Time.timeScale.
						transform.position = new Vector3(x_curve.Evaluate(period*32), y_curve.Evaluate(period*32),0);

				// Lerp clamps t, so maxEnergy stays 2 until 0.75 s and reaches 0 at 1.75 s.
				gameObject.GetComponent<ParticleEmitter>().maxEnergy = Mathf.Lerp(2,0,period-(0.75f));
						}
						catch (System.Exception ex) {
								ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
						}
						 
		}

		public void smoke_effect(){

				try{
						gameObject.GetComponent<ParticleEmitter>().maxEnergy = 2;

						smoke_time = Time.realtimeSinceStartup;
				}
				catch (System.Exception ex) {
						ExceptionReport.ShowAlert(ex.ToString(), ex.Message.ToString());
				}
				 




		}
}
