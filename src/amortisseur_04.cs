using UnityEngine;

/// <summary>
/// Gizmo test for an artificial spring: point B moves along local up between A and C and is drawn
/// against the A–C segment.
/// </summary>
public class amortisseur_04 : MonoBehaviour
{

    private Rigidbody rb;
    public float pointA = 1; //Force maximale sur l'axe Y
    private float a; // on stock pointA
    public float pointBToReach;
    public float currentPointB; // valeur atteinte à l'instant du reset du pointB, on stock pointB
    public float b;
    public float pointC = -1;
    private float c;
    public float distanceAC;
    public Vector3 pointAVector;
    public Vector3 pointBVector;
    public Vector3 pointCVector;
    public float timeToBreakSpring; //temps actuel avant tendance à 0 du pointB
    public float SpeedtimeToBreakSpring; //Vitesse de passage (définie en seconde) du pointB de pointA (jusqu'à pointC)
    // Cette technique est créee artificiellement pour obtenir une compression de la barre de suspension plus longue


    private RaycastHit hit;
    private Ray ray;
    void Start()
    {
        rb = transform.root.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // The phase grows without bound at SpeedtimeToBreakSpring radians per second.
        timeToBreakSpring += SpeedtimeToBreakSpring * Time.deltaTime; //On stock le temps dans une variable avec sa vitesse de changemen
        // The sine keeps B within -1 to 1, matching the defaults A = 1 and C = -1.
        currentPointB = Mathf.Sin(timeToBreakSpring);
        // The step size is 0.1 × phase. At phase 2, sin 0.909 moves 0.2 toward zero, giving 0.709.
        // From phase 10 on, the step is at least 1, so the result is always 0.
        pointBToReach = Mathf.MoveTowards(currentPointB,0,0.1f * timeToBreakSpring);
        a = pointA;
        b = currentPointB;
        c = pointC;
        pointAVector = transform.up * a;
        pointBVector = transform.up * pointBToReach;
        pointCVector = transform.up * c;

        // Both vectors lie along the same up, so this equals |a − c|, which is 2 with the
        // defaults.
        distanceAC = Vector3.Distance(pointAVector, pointCVector);
    }

    void FixedUpdate()
    {
        ray = new Ray(transform.position, -transform.up);

        Physics.Raycast(ray, out hit, distanceAC);
    }
    void OnDrawGizmos()
    {
        // ray is set in FixedUpdate, so before play these gizmos use a default ray with its origin
        // at the world origin.
        Debug.DrawLine(ray.origin + pointAVector, ray.origin + pointCVector, Color.blue);

        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(ray.origin + pointAVector, 0.03f);
        Gizmos.color = Color.green;

        Gizmos.DrawSphere(ray.origin + pointBVector, 0.03f);
        Gizmos.color = Color.red;

        Gizmos.DrawSphere(ray.origin + pointCVector, 0.03f);
    }
}
