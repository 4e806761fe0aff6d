using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]
public class particleAttractorSelf : MonoBehaviour
{
    ParticleSystem ps;
    
    ParticleSystem.Particle[] m_Particles;

    
    int numParticlesAlive;

    public float speed = 5f;
    // Start is called before the first frame update
    void Start()
    {
        
        ps = GetComponent<ParticleSystem>();

        if (!GetComponent<Transform> ())
            GetComponent<Transform> ();

        
    }

    // Update is called once per frame
    void Update()
    {
        // Fill the particle array with the total number of particles to be generated through the 
        // duration of the particle system
        m_Particles = new ParticleSystem.Particle[ps.main.maxParticles];

        // Get the existing particles
        numParticlesAlive = ps.GetParticles(m_Particles);

        float step = speed * Time.deltaTime;

        // The i + 1 bound keeps the read of the next particle among the live ones; the last live
        // particle has no next and stays.
        for (int i = 0; i + 1 < numParticlesAlive; i++)
        {
            // SlerpUnclamped with step above 1 overshoots the neighbour; step is speed times frame
            // time, e.g. 5 * 0.02 = 0.1.
            m_Particles[i].position = Vector3.SlerpUnclamped(m_Particles[i].position, m_Particles[i+1].position, step);
        }
        // Set the existing particles
        ps.SetParticles(m_Particles, numParticlesAlive);
    }
}
