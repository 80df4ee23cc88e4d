using System;

namespace Algo2D
{
    /// <summary>
    /// Least-squares superimposition of 2D point sets. Every shape is a jagged array of npts rows,
    /// and each row must hold at least two coordinates. Only columns 0 and 1 are read or written.
    /// </summary>
    public class AlgoClass2D
    {
      public AlgoClass2D()
      { 
      }
      
      /// <summary>
      /// Returns sqrt(a*a + b*b) without squaring the larger value, so large inputs do not
      /// overflow. Example: a=3, b=4 gives 4*sqrt(1+0.5625) = 5. Both zero gives 0 instead of
      /// dividing 0 by 0.
      /// </summary>
      private double pythag(double a, double b)
      {
          double absa, absb;
      	absa=Math.Abs(a);
      	absb=Math.Abs(b);
      	if (absa > absb ) 
            {
      	    return  absa*Math.Sqrt(1.0+Math.Pow(absb/absa,2));
            }
        else
        {
      	    if( absb != 0)
                { 
                    return absb*Math.Sqrt(1.0+Math.Pow(absa/absb,2));
                }
      	    else
                {
                    return 0.0;
                }
        }
      }
      /// <summary>
      /// Returns the magnitude of a with the sign of b. When b is zero the result is positive.
      /// </summary>
      private double SIGN(double a, double b)
      {
       if(b >= 0.0)
       {
        return Math.Abs(a);
       }
       else
       {
        return -Math.Abs(a);
       }
      }
      private double FMAX(double a, double b)
      {
       if(a > b)
       {
        return (a);
       }
       else 
       {
        return (b);
       }
      }
      /// <summary>
      /// Returns a double, so callers cast the result back to int.
      /// </summary>
      private double IMIN(int a,int  b)
      {
       if(a < b)
        return (a);
       else
        return (b);
      }
      //Decomposition en valeurs singulieres tiree de NUMERICAL RECIPES
      // PRESS William H., TELUKOLSKY Saul A., VETTERLING William T.
      //FLANNERY Brian P.
      // CAMBRIDGE UNIVERSITY PRESS
      private void svd(double[][] A, int m, int n, double[] w, double[][] V) 
      {
      
      // l and nm are initialised because the accumulation and iteration loops read them before any
      // assignment on some paths.
      int flag,i,its,j,jj,k,l = 0,nm = 0; double anorm,c,f,g,h,s,scale,x,y,z;
      double[] rv1 = new double[n]; 
      
      g = scale = anorm = 0.0; 
      
      // Householder reduction of A to bidiagonal form. The diagonal goes into w and the
      // superdiagonal into rv1, shifted one place (rv1[0] stays 0).
      for (i=0;i < n;i++) { 
      
          l=i+1; 
      
          rv1[i]=scale*g; 
      
          g=s=scale=0.0; 
      
          if (i < m) { 
              // Dividing the column by the sum of its absolute values keeps s from overflowing or
              // underflowing. The column is multiplied back by scale afterwards.
              for (k=i;k<m;k++) scale += Math.Abs(A[k][i]); 
              if (scale != 0.0) { 
                  for (k=i;k<m;k++) { 
                  A[k][i] = A[k][i]/scale; 
                  s += A[k][i]*A[k][i]; 
                  } 
                  f=A[i][i]; 
                  // g takes the sign opposite to f so that f-g adds magnitudes and does not
                  // cancel.
                  g = -SIGN(Math.Sqrt(s),f); 
                  h=f*g-s; 
                  A[i][i]=f-g; 
                  for (j=l;j<n;j++) { 
                      s=0.0; 
                      for (k=i;k<m;k++) s += A[k][i]*A[k][j]; 
                      f=s/h; 
                      for (k=i;k<m;k++) A[k][j] += f*A[k][i]; 
                  } 
                  for (k=i;k<m;k++) A[k][i] *= scale; 
              } 
          } 

      
          w[i]=scale *g; 
      
          g=s=scale=0.0; 
      
          if (i < m && i!=(n)) { 
              for (k=l;k<n;k++) scale += Math.Abs(A[i][k]); 
              if (scale != 0.0) { 
                  for (k=l;k<n;k++) { 
                  A[i][k] = A[i][k]/scale; 
                  s += A[i][k]*A[i][k]; 
                  } 
                  f=A[i][l]; 
                  g = -SIGN(Math.Sqrt(s),f); 
                  h=f*g-s; 
                  A[i][l]=f-g; 
                  for (k=l;k<n;k++) rv1[k]=A[i][k]/h; 
                  for (j=l;j<m;j++) { 
                      s=0.0; 
                      for (k=l;k<n;k++) s += A[j][k]*A[i][k]; 
                      for (k=l;k<n;k++) A[j][k] += s*rv1[k]; 
                  } 
                  for (k=l;k<n;k++) A[i][k] *= scale; 
              } 
          } 

          // anorm tracks the largest |w|+|rv1|. Later tests treat a value as zero when adding it
          // to anorm leaves anorm unchanged.
          anorm=FMAX(anorm,(Math.Abs(w[i])+Math.Abs(rv1[i]))); 
      
      } 
      
      // Builds V from the right-hand Householder vectors, working from the last column back. l and
      // g carry over from the previous pass of this loop.
      for (i=(n-1);i >= 0;i--) {
      if (i < n ) {
          if (g != 0.0) { 
              for (j=l;j<n;j++) 
              V[j][i]=(A[i][j]/A[i][l])/g; 
              for (j=l;j<n;j++) { 
                  s=0.0; 
                  for (k=l;k<n;k++) s += A[i][k]*V[k][j]; 
                  for (k=l;k<n;k++) V[k][j] += s*V[k][i]; 
              } 
          } 
          for (j=l;j<n;j++) V[i][j]=V[j][i]=0.0;
      }
          V[i][i]=1.0; 
      
          g=rv1[i]; 
          l=i; 
      }
      
      // Overwrites A with the left-hand transformations, so on return A holds U, not the input
      // matrix.
      for (i=(int)(IMIN(m,n))-1;i >= 0;i--) { 
          l=i+1; 
          g=w[i]; 
      
          for (j=l;j<n;j++) A[i][j]=0.0; 
      
          if (g != 0.0) { 
              g=1.0/g; 
              for (j=l;j<n;j++) { 
                  s=0.0; 
                  for (k=l;k<m;k++) s += A[k][i]*A[k][j]; 
                  f=(s/A[i][i])*g; 
                  for (k=i;k<m;k++) A[k][j] += f*A[k][i]; 
              } 
              for (j=i;j<m;j++) A[j][i] *= g; 
          } 
          
          else { 
              for (j=i;j<m;j++) A[j][i]=0.0; 
          } 
      
          A[i][i] += 1.0; 
      
      } 
      
      // Diagonalises the bidiagonal form one singular value at a time, from the last down. Each
      // value gets at most 30 shifted QR sweeps. After the last sweep the loop moves on with
      // whatever values it has, and nothing reports the exit.
      for (k=n-1;k>=0;k--) { 
          for (its=1;its<=30;its++) { 
              flag=1; 
              // Looks for a split: either an rv1 entry or a w entry that is negligible relative to
              // anorm. The loop stops at l=0 because rv1[0] is always 0, so w[-1] is never read.
              for (l=k;l>=0;l--) { 
              nm=l-1; 
              if ((Math.Abs(rv1[l])+anorm) == anorm) { 
                  flag=0; 
                  break; 
              } 
              if ((Math.Abs(w[nm])+anorm) == anorm) break; 
              } 
              // flag still set means w[nm] is negligible, so rv1[l] is cancelled by Givens
              // rotations applied to the columns of A.
              if (flag != 0) { 
                  c=0.0; 
                  s=1.0; 
                  for (i=l;i<=k;i++) { 
                      f=s*rv1[i]; 
                      rv1[i]=c*rv1[i]; 
                      if ((Math.Abs(f)+anorm) == anorm) break; 
                      g=w[i]; 
                      h=pythag(f,g); 
                      w[i]=h; 
                      h=1.0/h; 
                      c=g*h; 
                      s = -f*h; 
                      for (j=0;j<m;j++) { 
                      y=A[j][nm]; 
                      z=A[j][i]; 
                      A[j][nm]=y*c+z*s; 
                      A[j][i]=z*c-y*s; 
                      } 
                  } 
              } 
              z=w[k]; 
              // The value has converged. A negative value is made positive and its column of V is
              // negated, so every w returned is at least 0.
              if (l== k) { 
              
              if (z < 0.0) { 
                  w[k] = -z; 
                  for (j=0;j<n;j++) V[j][k] = -V[j][k]; 
              } 
              break; 
              } 
              x=w[l]; 
              nm=k-1; 
              y=w[nm]; 
              g=rv1[nm]; 
              h=rv1[k]; 
              // Wilkinson-style shift taken from the trailing 2x2 block, followed by a chase of
              // the bulge down the band. Every rotation is applied to both V and A.
              f=((y-z)*(y+z)+(g-h)*(g+h))/(2.0*h*y); 
              g=pythag(f,1.0); 
              f=((x-z)*(x+z)+h*((y/(f+SIGN(g,f)))-h))/x; 
              c=s=1.0; 
              for (j=l;j<=nm;j++) { 
              i=j+1; 
              g=rv1[i]; 
              y=w[i]; 
              h=s*g; g=c*g; 
              z=pythag(f,h); 
              rv1[j]=z; 
              c=f/z; 
              s=h/z; 
              f=x*c+g*s; 
              g=g*c-x*s; 
              h=y*s; 
              y *= c; 
              for (jj=0;jj<n;jj++) { 
                  x=V[jj][j]; 
                  z=V[jj][i]; 
                  V[jj][j]=x*c+z*s; 
                  V[jj][i]=z*c-x*s; 
              } 
              z=pythag(f,h); 
              w[j]=z; 
              
              // When z is 0 the rotation keeps the c and s from the previous step.
              if (z != 0.0) { 
                  z=1.0/z; 
                  c=f*z; 
                  s=h*z; 
              } 
              f=c*g+s*y; 
              x=c*y-s*g; 
              for (jj=0;jj<m;jj++) { 
              y=A[jj][j]; 
              z=A[jj][i]; 
              A[jj][j]=y*c+z*s; 
              A[jj][i]=z*c-y*s; 
              } 
          } 
          rv1[l]=0.0; 
          rv1[k]=f; 
          w[k]=x; 
          }  //Fin 30itérations. 
      } //Fin du for k
      }     //fin du svd.
      
      //Fonction qui centre et reduit les points de coords construites par
      //les axyzpersos
      private double CentScale2D(double[][] coopts, int npts, double[] translate)
      {
        double x;
        int pts, dime;
        int dim = 2;
        
        for (dime=0;dime < dim;dime++) 
        {
         translate[dime] = 0.0;
         for (pts = 0;pts < npts; pts++) {
          translate[dime]+= coopts[pts][dime];
         }
        translate[dime]/=(npts);
        for (pts = 0;pts < npts; pts++) {
         coopts[pts][dime] -= translate[dime];
        }
       }
       //scaling
       x = 0.0;
       for (pts = 0;pts < npts; pts++) {
        for(dime=0;dime < dim;dime++) {
         x+=  Math.Pow(coopts[pts][dime],2);
        }
       }
       x = Math.Sqrt(x);
       for (pts = 0;pts < npts;pts++) {
        for (dime=0;dime < dim;dime++) {
            coopts[pts][dime] /= x;
        }
       }
       return x;
      }  
      /*
      This implements the orthogonal Procrustes method (Schonemann,
      1966) for rotating matrix Indi to best match matrix Cons. The
      resulting rotation matrix is returned in Rota. The solution is
      calculated with the singular value decomposition (function SVD).
      
      Note that matrices Indi and Cons are centered and normalized
      before rotation to a unit size. In fact, you may want to call
      the function CentScale2 or CentScale3 and save the normalization
      parameters before calling Rota2D or Rota3D.
      */
      //Fonction de rotation de matrice
      //sous rotation asssure que le resultat
      //Ne devrait pas subir de reflexion.
      private void Rota2D(double[][] Indi,double[][] Cons,int npts, double[][] Rota)
      {
       int i, j, k;
       int dim=2;
       double[][] matrice = new double[dim][];
       for (i=0;i<dim;i++)
       {
        matrice[i] = new double[dim];
       }
       double[] w = new double[dim]; // singular values of matrice
       double[][] v = new double[dim][];  
       for (i = 0; i < dim; i++) v[i] = new double[dim];
    
       // A copy of the input is kept because Indi is overwritten row by row in the final product.
       double[][] OldIndi= new double[npts][];
       for(k=0;k < npts;k++)
       {
        OldIndi[k] = new double[dim];
       }
            i=0;
            while (i < npts) {
                j=0;
                while (j<dim) {
                    OldIndi[i][j] = Indi[i][j];
                    j++;
                }
                i++;
            }
       for(i=0;i<dim;i++)
        {
        for (j=0;j<dim;j++)
          {
            matrice[i][j]=0.0;
            // matrice = Cons^T * Indi, a 2x2 cross-product matrix.
            for (k=0;k<npts;k++)
            {
                matrice[i][j] += Cons[k][i]*Indi[k][j];
            }    
        }
       }    
       // svd replaces matrice with U and fills v with V.
       svd(matrice,dim,dim,w,v);                    
       // Rota = V * U^T, which is the matrix matrice now holds after svd, transposed. It is
       // applied as a right factor: new Indi = Indi * Rota.
       for (i=0;i<dim;i++)
       {
           for (j=0;j<dim;j++)
           {
                Rota[i][j]=0;
            for (k=0;k<dim;k++){
            if(w[k]>=0)
              {
               Rota[i][j]+= v[i][k]*matrice[j][k];
              }
            else
              {
                Rota[i][j]+= v[i][k]*(-1*matrice[j][k]);
              }
           }
          }
        }                  
       //Rotation par le produit 
       //[Cons]=[Indi]*[Rota]
       //sous rotation a jouter
       for(i=0;i<npts;i++)
       {
            for (j=0;j<dim;j++)
            {
                Indi[i][j]=0.0;
                for(k=0;k<dim;k++)
                {
                    Indi[i][j] += OldIndi[i][k]*Rota[k][j];
                 }
            }
        }
      } // Fin Rota2D.
      /// <summary>
      /// Brings Cons onto Indi's position, size and orientation, writes the result to Prevu, and
      /// returns the sum of squared differences between Prevu and Indi. Indi and Cons are left
      /// unchanged. Prevu must already hold npts rows.
      /// </summary>
      public double superpo2D(double[][] Indi, double[][] Cons,double[][] Prevu,int npts)
      {
         int i, j, k;
         int dim=2;
         double s, q;
         double[] translate1 = new double[dim];
         double[] translate2 = new double[dim];
         double[][] Rota1= new double[dim][];
         for(j=0;j < dim;j++)
         {
            Rota1[j] = new double[dim];
         }
         double[][] CONS= new double[npts][];
         for(k=0;k < npts;k++)
         {
            CONS[k] = new double[dim];
         }
               i=0;
               while (i<npts) {
                   j=0;
                   while (j<dim) {
                       Prevu[i][j] = Indi[i][j];
                       j++;
                   }
                   i++;
               }
               for (i=0; i<npts; i++) {
                 for (j=0; j<dim; j++) {
                   CONS[i][j] = Cons[i][j];
                 }
               }
            // Both normalisations work on copies. q and translate2 describe Cons, and s and
            // translate1 describe Indi.
            q = CentScale2D(CONS,npts,translate2);
            s = CentScale2D(Prevu,npts,translate1);
         
            // This call serves only to get Rota1. The rotated copy left in Prevu is overwritten
            // just below.
            Rota2D(Prevu,CONS,npts,Rota1);

            //Previsionnelle vaut les contraintes
                i=0;
                while (i<npts)
                {
                    j=0; 
                    while (j<dim)
                    {
                        // Prevu is rebuilt from the original Cons and normalised with Cons's own
                        // translation and scale.
                        Prevu[i][j] = Cons[i][j];                   
                        j++;
                    }
                 i++;
                }
                //Ajustement des parametres de transformation
                //sur le gabarit
                i=0;
                while(i<dim)
                {
                    j=0;
                    while(j<npts)
                    {
                        Prevu[j][i] -= translate2[i];
                        Prevu[j][i] /= q;
                        j++;
                   }
                 i++;
                }
            // Swapping the off-diagonal entries transposes the 2x2 matrix. For a rotation the
            // transpose is its inverse, so Cons is turned into Indi's frame instead of Indi into
            // Cons's.
            double t = Rota1[1][0];
            Rota1[1][0] = Rota1[0][1];
            Rota1[0][1] = t;
            //Rotation
            i=0;
            while(i<npts) 
            {
               j=0;
               while(j<dim)
                {
                   // The normalised Cons is copied because Prevu is overwritten by the product
                   // below.
                   CONS[i][j] = Prevu[i][j];
                   j++;
                }
                i++;
            }
     
     i=0;
    while (i<npts)
    {
    j=0;
        while (j<dim)
        {
            Prevu[i][j]=0.0;
            for(k=0;k<dim;k++)
            {
                Prevu[i][j] += CONS[i][k]*Rota1[k][j];
            }
          j++;
        }
        i++;
    }
    //Ajustement des parametres (reechellonage)
         i=0;
            //Prevu rescale
            while(i<dim)
            {
               j=0;
               while(j<npts)
               {
                 // Scaling must come before translation so that the result has Indi's size and
                 // centroid.
                 Prevu[j][i] *= s;
                    Prevu[j][i] += translate1[i];
                    j++;
                    }
                i++;
            }
            return sommecarresecarts(Prevu,Indi,npts,dim);
      }    
      
      /// <summary>
      /// Sum over pts rows and dim columns of the squared coordinate differences. It is 0 when the
      /// two sets are equal.
      /// </summary>
      private double sommecarresecarts(double[][] mat1,double[][] mat2,int pts,int dim)
      {
        double somme= 0;
        for (int i= 0;i<pts;i++)
        {
            for (int j = 0; j<dim;j++)
            {
                somme+= Math.Pow(mat1[i][j] - mat2[i][j],2);
            }
        }
        return somme;
      }
      /// <summary>
      /// Normalises a copy of Indi, rotates it onto Cons, and returns the dot product of the
      /// residual (Indi - Cons) with vect over every coordinate. Cons is not normalised here, so
      /// the value is only meaningful if Cons is already centred and of unit size. Indi is not
      /// changed.
      /// </summary>
      public double projection2D(double[][] Indi, double[][] Cons, double[][] vect, int npts)
      {
       int i, j;
       int dim=2;
       double valprojection;
       double[][] INDI= new double[npts][];
       for(j=0;j < npts;j++)
       {
            INDI[j] = new double[dim];
        }
       i=0;
       while (i<npts)
       {
        j=0;
        while (j<dim)
        {
            INDI[i][j] = Indi[i][j];
            j++;
        }
       i++;
       }   
       double[] translate = new double[dim];
       //Mise a l'echelle de Indi:
       CentScale2D(INDI,npts,translate);
       double[][] Rota= new double[dim][];
       for (j=0;j < dim;j++)
       {
            Rota[j] = new double[dim];
       }   
       
       //Normalement la rotation de Indi sur Cons devrait etre faisable
       Rota2D(INDI,Cons,npts,Rota);
       //Soustraction de Indi-Cons
       i=0;
       while(i < npts)
       {
        j=0;
        while(j < dim)
        {
            INDI[i][j] -= Cons[i][j];
            j++;
        }
        i++;
       }
       valprojection=0;
       i=0;
       while (i<npts)
       {
        j=0;
        while (j<dim)
        {
            valprojection+= INDI[i][j]*vect[i][j];
            j++;
        }
        i++;
       }
       return valprojection;
    } 
    
    //Rajout d'un fonction de transformation
    //pour l'etude des dispersions:
    
    //Ajout d'une fonction de trait pour bouger sur le vecteur
    public void AppliqueTraitement2D(double[][] IndiTtt,double[][] ConsTtt,double[][] VecTtt,int npts, double amplitude)
    {
        int i, j, k;
        int dim =2;
        double[][] Rota= new double[dim][];
       for (i=0;i < dim;i++)
       {
            Rota[i] = new double[dim];
       }   
       Rota2D(IndiTtt,ConsTtt,npts,Rota);
       //Il faut dans un premier temps ajouter le vecteur a Indi
       //pour avoir IndiDevie
       i=0;
       while(i<npts)
       {
        j=0;
        while(j<dim)
        {
            // The displacement is added while the shape lies in ConsTtt's frame, which is the
            // frame VecTtt is read in.
            IndiTtt[i][j] += amplitude*VecTtt[i][j];
            j++;
        }
       i++;
       }
       //Il faut ensuite reconstituer a partir des coords de IndiDevie
       //Ce que l'on a fait a partir du Cons
       //La transposee de la matrice de rotation
       //n'est pas tout a fait la matrice de rotation de IndiTtt
       //sur Cons mais presque a l'inverse pres de deux composantes
       double t = Rota[1][0];
       Rota[1][0] = Rota[0][1];
       Rota[0][1] = t;
       // The displaced shape is copied because IndiTtt is overwritten by the product.
       double[][] INDIDevie = new double[npts][];
        for(i=0;i < npts; i++)
        {
            INDIDevie[i] = new double[dim];
        }
       for(i=0;i<npts;i++)
       {
            for (j=0;j<dim;j++)
            {
                INDIDevie[i][j] = IndiTtt[i][j];
            }
        }
        i=0;
        while (i<npts)
        {
        j=0;
            while (j<dim)
            {
                IndiTtt[i][j]=0.0;
            for(k=0;k<dim;k++)
            {
                IndiTtt[i][j] += INDIDevie[i][k]*Rota[k][j];
            }
          j++;
        }
        i++;
    }
    
    }
        
      //Fonction qui centre et reduit les points de coords construites par
      //les axyzpersos avec ponderation de la place des points[][] poids[i]
      private double WCentScale2D(double[][] coopts, int npts, double[] translate,double[] poids)
      {
        double x;
        int pts, dime;
        int dim = 2;
      double weightSum, dimSum;      
      weightSum = 0;
      for (pts = 0; pts < npts; pts++) //Nombres de lignes
      {
        weightSum += poids[pts];
      }
    
      for (dime = 0; dime < dim; dime++) //nombres de colonnes
      {
        translate[dime] = 0.0;
        dimSum = 0.0;
        for (pts = 0; pts < npts; pts++) {
          dimSum += coopts[pts][dime] * poids[pts];
        }
        translate[dime] = dimSum / weightSum;
        for (pts = 0; pts < npts; pts++) {
          coopts[pts][dime] -= translate[dime];
        }
      }

     x = 0.0;
     dimSum = 0.0;
     for (pts = 0; pts < npts; pts++) {
       for(dime = 0; dime < dim; dime++) {
        dimSum += Math.Pow(coopts[pts][dime], 2) * poids[pts];
        }
        }
      x = Math.Sqrt(dimSum);
      for (pts = 0; pts< npts;pts++){
        for (dime = 0; dime < dim;dime++){
          coopts[pts][dime] /= x;
        }
      }
      return x;
    }
      
    /*
      This implements the orthogonal Procrustes method (Schonemann,
      1966) for rotating matrix Indi to best match matrix Cons. The
      resulting rotation matrix is returned in Rota. The solution is
      calculated with the singular value decomposition (function SVD).
      
      Note that matrices Indi and Cons are centered and normalized
      before rotation to a unit size. In fact, you may want to call
      the function CentScale2 or CentScale3 and save the normalization
      parameters before calling Rota2D or Rota3D.
    */
    private void WRota2D(double[][] Indi,double[][] Cons,int npts,double[][] Rota,double[] poids)
    {
      int i, j, k;
      int dim = 2;
      double[][] matrice = new double[dim][];
      for (i=0; i<dim; i++) {
        matrice[i] = new double[dim];
      }
      double[] w = new double[dim]; // singular values of matrice
      double[][] v = new double[dim][];  
      for (i = 0; i < dim; i++) v[i] = new double[dim];
    
       double[][] OldIndi= new double[npts][];
       for(k=0;k < npts;k++)
       {
        OldIndi[k] = new double[dim];
       }
      for(i=0; i<npts; i++) {
        for (j=0; j<dim; j++) {
          OldIndi[i][j] = Indi[i][j];
        }
      }
      for(i=0; i<dim; i++) {
        for (j=0; j<dim; j++) {
          matrice[i][j] = 0.0;
          for (k=0; k<npts; k++) {
            matrice[i][j] += Cons[k][i] * poids[k] * Indi[k][j];
          }    
        }
      }    
      svd(matrice,dim,dim,w,v);                    
      for (i=0; i<dim; i++) {
        for (j=0; j<dim; j++) {
          Rota[i][j]=0.0;
          for (k=0; k<dim; k++){
            if(w[k] >= 0.0) {
              Rota[i][j] += v[i][k]*matrice[j][k];
            } else {
              Rota[i][j] += v[i][k]*(-1*matrice[j][k]);
            }
          }
        }
      }                  
      //Rotation par le produit 
      //[Cons]=[Indi]*[Rota]
      //sous rotation a jouter
      for (i=0; i<npts; i++) {
        for (j=0; j<dim; j++) {
          Indi[i][j] = 0.0;
          for (k=0; k<dim; k++) {
            Indi[i][j] += OldIndi[i][k]*Rota[k][j];
          }
        }
      }
    } // Fin WRota2D.

      /// <summary>
      /// Weighted counterpart of superpo2D. Weights affect the centring, scaling and rotation, but
      /// the returned sum of squared differences is unweighted.
      /// </summary>
      public double WSuperpo2D(double[][] Indi, double[][] Cons,double[][] Prevu,int npts, double[] poids)
      {
         int i, j, k;
         int dim = 2;
         double s, q;
         double[] translate1 = new double[dim];
         double[] translate2 = new double[dim];
         double somme = 0.0;
        double[][] Rota1 = new double[dim][];
        for (j=0; j<dim; j++) {
          Rota1[j] = new double[dim];
        }
        double[][] CONS = new double[npts][];
        for (k=0; k<npts; k++) {
          CONS[k] = new double[dim];
        }
               for (i=0; i<npts; i++) {
                 for (j=0; j<dim; j++) {
                   Prevu[i][j] = Indi[i][j];
                 }
               }
               for (i=0; i<npts; i++) {
                  for (j=0; j<dim; j++) {
                    CONS[i][j] = Cons[i][j];
                  }
                }
            q = WCentScale2D(CONS, npts, translate2,poids);
            s = WCentScale2D(Prevu, npts, translate1,poids);
            WRota2D(Prevu,CONS,npts,Rota1,poids);
            //Previsionnelle vaut les contraintes
            for (i=0; i<npts; i++) {
              for (j=0; j<dim; j++) {
                Prevu[i][j] = Cons[i][j];
              }
            }
            //Ajustement des parametres de transformation
            //sur le gabarit
            for (i=0; i<dim; i++) {
              for (j=0; j<npts; j++) {
                Prevu[j][i] -= translate2[i];
                Prevu[j][i] /= q;
              }
            }
            // Transposing inverts the rotation so Cons is carried into Indi's frame.
            double t = Rota1[1][0];
            Rota1[1][0] = Rota1[0][1];
            Rota1[0][1] = t;
            //Rotation
            for (i=0; i<npts; i++) {
              for (j=0; j<dim; j++) {
                CONS[i][j] = Prevu[i][j];
              }
            }
     
            for (i=0; i<npts; i++) {
              for (j=0; j<dim; j++) {
                Prevu[i][j]=0.0;
                for (k=0; k<dim; k++) {
                  Prevu[i][j] += CONS[i][k]*Rota1[k][j];
                }
              }
            }

            //Ajustement des parametres (reechellonage)
            //Previsionnelle rescale
            for (i=0; i<dim; i++) {
              for (j=0; j<npts; j++) {
                Prevu[j][i] *= s;
                Prevu[j][i] += translate1[i];
             }
           }
            somme = 0.0;
            for (i=0; i<npts; i++) {
              for (j=0; j<dim; j++) {
                somme += Math.Pow(Prevu[i][j] - Indi[i][j], 2);
              }
            }
           return somme;
      }    
      /// <summary>
      /// Works in place on all three arrays. indi and indisym are each normalised, indisym is
      /// rotated onto indi, and moy receives their point-by-point mean. Afterwards indi and moy are
      /// restored to indi's scale and position. indisym gets its own scale and centroid back but
      /// keeps the rotation. The two shapes must list corresponding points in the same order.
      /// </summary>
      public void symetrise2D(double[][] indi,double[][] indisym,double[][] moy,int nbpts)
      {
        int dim =2;
        double[] translate1 = new double[dim];
        double[] translate2 = new double[dim];
        double s = CentScale2D(indi,nbpts,translate1);
        double q = CentScale2D(indisym,nbpts,translate2);
        double[][] Rota = new double[dim][];
        for (int i=0;i < dim;i++)
        {
          Rota[i] = new double[dim];
        }   
        Rota2D(indisym,indi,nbpts,Rota);
        for (int i=0;i < nbpts;i++)
        {
          for (int j=0;j < dim;j++)
          {
            // The mean is taken while both shapes are of unit size and centred, so neither one's
            // size dominates.
            moy[i][j] = (indisym[i][j] + indi[i][j])/2;
          }
        }  
        for (int i=0;i < nbpts; i++)
        {
          for (int j = 0; j< dim; j++)
          {
            indi[i][j] *= s;
            moy[i][j] *= s;
            indisym[i][j] *= q;
          }
          //Remet a la bonne echelle des coordonnees pour Indi, Indisym
          //et Moyenne
        }
        for (int i=0; i < nbpts; i++)
        {
          for (int j=0; j < dim;j++)
          {
            //Revient aux memes positions des parametres de transformation
            indi[i][j] += translate1[j];
            moy[i][j] += translate1[j];
            indisym[i][j] += translate2[j];
          }
        } 
      }//Fin fonction symetrie
      //Fonction superpo qui tient compte d'un corection dans l'homogeneisation
      //Ou Indi est la mesure dont on veut faire une estimation
      //Cons: le gabarit 
      //Prevu le vecteur resultat apres superposition moindres carrees de Indi sur Cons
     public double superpo2D(double[][] Indi, double[][] Cons,double[][] Prevu,ref double csicorrigee,int npts)
      {
         int i, j, k;
         int dim=2;
         double s, q;
         double[] translate1 = new double[dim];
         double[] translate2 = new double[dim];
         double[][] Rota1= new double[dim][];
         for(j=0;j < dim;j++)
         {
            Rota1[j] = new double[dim];
         }
         double[][] CONS= new double[npts][];
         for(k=0;k < npts;k++)
         {
            CONS[k] = new double[dim];
         }
               i=0;
               while (i<npts) {
                   j=0;
                   while (j<dim) {
                       Prevu[i][j] = Indi[i][j];
                       j++;
                   }
                   i++;
               }
               //Copie en  memoire de la 
               //Texte fonction de Constraints.
               for (i=0; i<npts; i++) {
                 for (j=0; j<dim; j++) {
                   CONS[i][j] = Cons[i][j];
                 }
               }
            q = CentScale2D(CONS,npts,translate2);
            s = CentScale2D(Prevu,npts,translate1);
         
            Rota2D(Prevu,CONS,npts,Rota1);

            //Previsionnelle vaut les contraintes
                i=0;
                while (i<npts)
                {
                    j=0; 
                    while (j<dim)
                    {
                        Prevu[i][j] = Cons[i][j];                   
                        j++;
                    }
                 i++;
                }
                //Ajustement des parametres de transformation
                //sur le gabarit
                i=0;
                while(i<dim)
                {
                    j=0;
                    while(j<npts)
                    {
                        Prevu[j][i] -= translate2[i];
                        Prevu[j][i] /= q;
                        j++;
                   }
                 i++;
                }
            // Transposing inverts the rotation so Cons is carried into Indi's frame.
            double t = Rota1[1][0];
            Rota1[1][0] = Rota1[0][1];
            Rota1[0][1] = t;
            //Rotation
            i=0;
            while(i<npts) 
            {
               j=0;
               while(j<dim)
                {
                   CONS[i][j] = Prevu[i][j];
                   j++;
                }
                i++;
            }
     
     i=0;
    while (i<npts)
    {
    j=0;
        while (j<dim)
        {
            Prevu[i][j]=0.0;
            for(k=0;k<dim;k++)
            {
                Prevu[i][j] += CONS[i][k]*Rota1[k][j];
            }
          j++;
        }
        i++;
       }
    //Ajustement des parametres (reechellonage)
    //Determine IF statement to get the correct csi.

            if (csicorrigee == 0.0) //IE IL faut homogeneiser la figure
            {
            //Previsionnelle rescale
            i=0;
            while(i < dim)
            {
               j=0;
               while(j < npts)
               {
                    Prevu[j][i] *= s;
                    Prevu[j][i] += translate1[i];
                    j++;
               }
                    i++;
            }
            csicorrigee = s;   //cas de la compa
            
         }//ence cas on revient aux memes estimateurs si la Indi n'est pas une erreur ou une constraite (Targets)
        //Dans ce cas on ne fait pas de reechellonage des paramoetres avec csiCorrig?e initialisee a 0
       else //csi corrigee est <> 0 alors on on garde le meme facteur de reechellonnage
       {
              //Previsionnelle rescale
            i=0;
            while(i < dim)
            {
               j=0;
               while(j < npts)
               {
                    Prevu[j][i] *= csicorrigee;
                    Prevu[j][i] += translate1[i];
                    j++;
               }
                    i++;
            }
       }//Fin reechellonnage avec la meme csi corrigee.
            double echecarts =  0.0;
            for (i=0; i<npts; i++) {
              for (j=0; j<dim; j++) {
                echecarts += Math.Pow(Prevu[i][j] - Indi[i][j], 2);
              }
            }
            return echecarts;
      }    
      
      /// <summary>
      /// Weighted counterpart of the csicorrigee overload. It has the same 0/non-0 scale rule, and
      /// the returned error is unweighted.
      /// </summary>
      public double WSuperpo2D(double[][] Indi, double[][] Cons,double[][] Prevu,ref double csicorrigee,int npts, double[] poids)
      {
         int i, j, k;
         int dim = 2;
         double s, q;
         double[] translate1 = new double[dim];
         double[] translate2 = new double[dim];
         double somme = 0.0;
         double[][] Rota1= new double[dim][];
         for(j=0; j<dim; j++) {
           Rota1[j] = new double[dim];
         }
         double[][] CONS= new double[npts][];
         for(k=0; k<npts; k++) {
           CONS[k] = new double[dim];
         }
         for (i=0; i<npts; i++) {
           for (j=0; j<dim; j++) {
             Prevu[i][j] = Indi[i][j];
           }
         }
         //Copie en  memoire de la 
         //Texte fonction de Constraints.
         for (i=0; i<npts; i++) {
           for (j=0; j<dim; j++) {
             CONS[i][j] = Cons[i][j];
           }
         }
         q = WCentScale2D(CONS,npts,translate2,poids);
         s = WCentScale2D(Prevu,npts,translate1,poids);
         WRota2D(Prevu,CONS,npts,Rota1,poids);

         //Previsionnelle vaut les contraintes
         for (i=0; i<npts; i++) {
           for (j=0; j<dim; j++) {
             Prevu[i][j] = Cons[i][j];                   
           }
         }
         //Ajustement des parametres de transformation
         //sur le gabarit
         for(i=0; i<dim; i++) {
           for(j=0; j<npts; j++) {
             Prevu[j][i] -= translate2[i];
             Prevu[j][i] /= q;
           }
         }

         // Transposing inverts the rotation so Cons is carried into Indi's frame.
         double t = Rota1[1][0];
         Rota1[1][0] = Rota1[0][1];
         Rota1[0][1] = t;
         //Rotation
         for(i=0; i<npts; i++) {
           for (j=0; j<dim; j++) {
             CONS[i][j] = Prevu[i][j];
           }
         }
     
         for (i=0; i<npts; i++) {
           for (j=0; j<dim; j++) {
             Prevu[i][j]=0.0;
             for(k=0; k<dim; k++) {
               Prevu[i][j] += CONS[i][k]*Rota1[k][j];
             }
           }
         }
         //Ajustement des parametres (reechellonage)
         //Determine IF statement to get the correct csi.

         if (csicorrigee == 0.0) { //IE IL faut homogeneiser la figure
           //Previsionnelle rescale
           for(i=0; i<dim; i++) {
             for (j=0; j<npts; j++) {
               Prevu[j][i] *= s;
               Prevu[j][i] += translate1[i];
             }
           }
           csicorrigee = s;   //cas de la compa
         } else { //csi corrigee est <> 0 alors on on garde le meme facteur de reechellonnage
           //Previsionnelle rescale
           for (i=0; i<dim; i++) {
              for(j=0; j<npts; j++) {
                Prevu[j][i] *= csicorrigee;
                Prevu[j][i] += translate1[i];
              }
            }
         }//Fin reechellonnage avec la meme csi corrigee.
         somme =  0.0;
         for (i=0; i<npts; i++) {
           for (j = 0; j < dim; j++) {
             somme += Math.Pow(Prevu[i][j] - Indi[i][j], 2);
           }
         }
         return somme;
      }       
      // fin Wsuperpo2D
      
     //Version symetrise2D en ponderant par les poids des points h xupprimer les accords peu pertinents
     public void Wsymetrise2D(double[][] indi,double[][] indisym,double[][] moy,int nbpts, double[] poids)
      {
        int dim =2;
        double[] translate1 = new double[dim];
        double[] translate2 = new double[dim];
        double s = WCentScale2D(indi,nbpts,translate1,poids);
        double q = WCentScale2D(indisym,nbpts,translate2,poids);
        double[][] Rota = new double[dim][];
        for (int i=0;i < dim;i++)
        {
          Rota[i] = new double[dim];
        }   
        WRota2D(indisym,indi,nbpts,Rota,poids);
        for (int i=0;i < nbpts;i++)
        {
          for (int j=0;j < dim;j++)
          {
            moy[i][j] = poids[i]*(indisym[i][j] + indi[i][j])/2;
          }
        }  
        for (int i=0;i < nbpts; i++)
        {
          for (int j = 0; j< dim; j++)
          {
            indi[i][j] *= s;
            moy[i][j] *= s;
            indisym[i][j] *= q;
          }
          //Remet a la bonne echelle des coordonnees pour Indi, Indisym
          //et Moyenne
        }
        for (int i=0; i < nbpts; i++)
        {
          for (int j=0; j < dim;j++)
          {
            //Revient aux memes positions des parametres de transformation
            indi[i][j] += translate1[j];
            moy[i][j] += translate1[j];
            indisym[i][j] += translate2[j];
          }
        } 
      }//Fin fonction symetrie ponderee
    
    
       //Fonction de projection Evnovel sur un vecteur, version ponderee
        public double Wprojection2D(double[][] Indi, double[][] Cons, double[][] vect, int npts, double[] poids)
        {
         int i, j;
         int dim=2;
         double valprojection;
         double[][] INDI= new double[npts][];
         for(j=0; j<npts; j++) {
              INDI[j] = new double[dim];
          }
         i=0;
         while (i<npts)
         {
          j=0;
          while (j<dim)
          {
              INDI[i][j] = Indi[i][j];
              j++;
          }
         i++;
         }   
         double[] translate = new double[dim];
         //Mise a l'echelle de Indi:
         WCentScale2D(INDI,npts,translate,poids);
         double[][] Rota= new double[dim][];
         for (j=0; j < dim; j++)
         {
            Rota[j] = new double[dim];
         }   
         
         //Normalement la rotation de Indi sur Cons devrait etre faisable
         WRota2D(INDI,Cons,npts,Rota,poids);
         //Soustraction de Indi-Cons
         i=0;
         while(i < npts)
         {
          j=0;
          while(j < dim)
          {
              INDI[i][j] -= Cons[i][j];
              j++;
          }
          i++;
         }
         valprojection=0.0;
         i=0;
         while (i<npts)
         {
          j=0;
          while (j<dim)
          {
              valprojection += poids[i]*INDI[i][j]*vect[i][j];
              j++;
          }
          i++;
         }
         return valprojection;
        }   //fin version Wprojection2D
  }
}
