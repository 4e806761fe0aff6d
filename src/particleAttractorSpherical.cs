using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]
public class particleAttractorSpherical : MonoBehaviour
{
    ParticleSystem ps;
    
    /// <summary>
    /// The buffer is reallocated every frame at maxParticles size, so GetParticles can always hold
    /// all live particles.
    /// </summary>
    ParticleSystem.Particle[] m_Particles;

    public Transform target;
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

        for (int i = 0; i < numParticlesAlive; i++)
        {
            // target must be assigned in the inspector, or this line throws once particles are
            // alive.
            m_Particles[i].position = Vector3.SlerpUnclamped(m_Particles[i].position, target.position, step);
        }
        // Set the existing particles
        ps.SetParticles(m_Particles, numParticlesAlive);
    }
}
